/*
 * DestroyMe hides the object this component is on rather than destroying it.
 */
using UnityEngine;

public class GetALifePointerScript : MonoBehaviour
{
    public void DestroyMe()
    {
        gameObject.SetActive(false);
    }
}
