/*
 * Shows or hides the highlight sprite on the child named Select. The child and its SpriteRenderer
 * are looked up on first use and then cached.
 */
using UnityEngine;

public class SelectPoint : MonoBehaviour
{
    private GameObject SelectObj;
    private SpriteRenderer myrenderer;
    public void Select()
    {
        // The lookup is lazy, so either Select or DeSelect can be called first and the child must
        // exist by then.
        if (SelectObj == null)
        {
            SelectObj = transform.Find("Select").gameObject;
            myrenderer = SelectObj.GetComponent<SpriteRenderer>();
        }
        myrenderer.enabled = true; 
    }

    public void DeSelect()
    {
        if (SelectObj == null)
        {
            SelectObj = transform.Find("Select").gameObject;
            myrenderer = SelectObj.GetComponent<SpriteRenderer>();
        }
        myrenderer.enabled = false;
    }
}
