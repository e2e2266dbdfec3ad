/*
 * Grows a spawn hole from near-zero size up to its scene scale a little each frame, then spawns
 * one random mummy there and destroys itself 1.5 seconds later; Update starts the spawning
 * coroutine once growth ends.
 */
using System.Collections;
using UnityEngine;

public class Hole : MonoBehaviour
{
    private Vector3 oldScale;
    public Transform prefabMummy;
    public Transform prefabMummyBoss;
    public Transform prefabMummyFast;
    public Transform prefabMummyBigBoss;
    private bool isCreate;

    public virtual void Start()
    {
        oldScale = transform.localScale;
        transform.localScale = new Vector3(0.000001f, 0.000001f, 0.000001f);
        isCreate = true;
    }

    public virtual void Update()
    {
        // Growth is per frame, so an original x scale of 1 takes about 1250 frames.
        if(transform.localScale.x < oldScale.x) transform.localScale += new Vector3(0.0008f, 0.0008f, 0.0008f);
        else {
            // Snaps to the target because the last step can overshoot it.
            transform.localScale = oldScale;
            if(isCreate) {
                StartCoroutine(CreateMummy());
                // Cleared so the coroutine starts only once, since every later frame takes this
                // branch.
                isCreate = false;
            }
        }
    }

    public virtual IEnumerator CreateMummy()
    {
        // Integer Range excludes its maximum, so rolls are 1 to 14: ten in fourteen spawn the
        // regular mummy, three the fast one and one the boss.
        int ranCreateMummy = Random.Range(1, 15);
        switch (ranCreateMummy)
        {
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
            case 6:
            case 7:
            case 8:
            case 9:
            case 10:
                Instantiate(prefabMummy, transform.position, Quaternion.identity);
                break;
            case 11:
            case 12:
            case 13:
                Instantiate(prefabMummyFast, transform.position, Quaternion.identity);
                break;
            case 14:
            case 15:
                Instantiate(prefabMummyBoss, transform.position, Quaternion.identity);
                break;
        }
        yield return new WaitForSeconds(1.5f);
        Destroy(gameObject);
    }

}
