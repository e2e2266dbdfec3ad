/*
 * Times one detection and posts it to a server as a form, along with the marker name and the
 * current date and time. SetTimeDetect stores a start time, and StopTrack calls StartAddData.
 * StartAddData goes ahead only while DefaultTrackableEventHandler.addDatabase and isRecord are
 * both true. It then computes the duration, fills the form fields, starts the Add coroutine and
 * clears both flags. The duration fields are static, so every instance shares them.
 */
using System.Collections;
using UnityEngine;

public class DateDatabase : MonoBehaviour
{

    private string URL = "http://stats.example/park/count.php";
    private string hash = "YOUR_FORM_HASH"; // Edit this value and make sure it's the same as the one stored on server

    private string nameVdoManager = string.Empty;


    private WWWForm form;
    private string formNameMarker;
    private int formDay;
    private int formMonth;
    private int formYear;
    private int formHour;
    private int formMinute;
    public static int formTimeDetectHour = 0;
    public static int formTimeDetectMinute;
    public static int formTimeDetectSecond;
    public static int formDetecNumPlayGame;

    public static bool isRecord = false;
    public static float timeDetectStart;
    public static float timeDetectEnd;
    public static float timeDetectLenght;

    private bool isFB = false;
    private void Res()
    {

        formNameMarker = string.Empty;
        formDay = 0;
        formMonth = 0;
        formYear = 0;
        formHour = 0;
        formMinute = 0;
        formTimeDetectHour = 0;
        formTimeDetectMinute = 0;
        formTimeDetectSecond = 0;
        formDetecNumPlayGame = 0;

    }
    // Use this for initialization
    void Start()
    {
        // Res also zeroes the static detection fields, so starting a second instance resets the
        // values that every instance shares.
        Res();
    }

    void OnGUI()
    {
    }

    IEnumerator Add()
    {


        form = new WWWForm();
        form.AddField("myform_hash", hash);
        form.AddField("myform_NameMarker", formNameMarker);
        form.AddField("myform_day", formDay);
        form.AddField("myform_month", formMonth);
        form.AddField("myform_year", formYear);
        form.AddField("myform_hour", formHour);
        form.AddField("myform_minute", formMinute);
        form.AddField("myform_TimeDetectHour", formTimeDetectHour);
        form.AddField("myform_TimeDetectMinute", formTimeDetectMinute);
        form.AddField("myform_TimeDetectSecond", formTimeDetectSecond);
        form.AddField("myform_DetecNum", formDetecNumPlayGame);


        // Post the URL to the site and create a download object to get the result.
        WWW w = new WWW(URL, form);
        // The coroutine pauses here until the request finishes. Only after that are w.error and
        // the response meaningful.
        yield return w;
        if (w.error != null)
        {
            print(w.error);
        }
        else
        {
            print("Add Data Success");
        }
        w.Dispose();
    }

    private void FormSend()
    {

        formNameMarker = DefaultTrackableEventHandler._nameMarker;
        formDay = System.DateTime.Now.Day;
        formMonth = System.DateTime.Now.Month;
        formYear = System.DateTime.Now.Year;
        formHour = System.DateTime.Now.TimeOfDay.Hours;
        formMinute = System.DateTime.Now.TimeOfDay.Minutes;
        // The float duration is split into whole hours, minutes and seconds. For example, 3725
        // seconds gives 1 hour, 62.08 % 60 gives 2 minutes, and 3725 % 60 gives 5 seconds.
        formTimeDetectHour = (int)(timeDetectLenght / 3600f);
        formTimeDetectMinute = (int)((timeDetectLenght / 60f) % 60);
        formTimeDetectSecond = (int)(timeDetectLenght % 60);

    }

    void Update()
    {
    }

    void StartAddData()
    {
        // Both flags must be set, or the call does nothing.
        if (DefaultTrackableEventHandler.addDatabase && isRecord)
        {
            TimeDuration();
            FormSend();
            StartCoroutine(Add());
            // Clearing both flags means repeated StopTrack calls post only once until the flags
            // are set again.
            isRecord = false;
            DefaultTrackableEventHandler.addDatabase = false;
        }
    }

    void TimeDuration()
    {
        timeDetectEnd = Time.time;
        // Uses game time in seconds. If SetTimeDetect has not run, timeDetectStart is still 0, so
        // the length is the time since startup.
        timeDetectLenght = timeDetectEnd - timeDetectStart;
        print("timeDetectLenght = " + timeDetectLenght);
        print("timeDetectEnd = " + timeDetectEnd);
    }

    void StopTrack()
    {
        StartAddData();
        print("Start Add Database");
    }

    void SetTimeDetect()
    {
        timeDetectStart = Time.time;
    }
}
