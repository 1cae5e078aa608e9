/*
 * Deactivates its own game object when killAfterAnim is called, rather than destroying it.
 */
using UnityEngine;

public class EnergyExplosion : MonoBehaviour
{

    public void killAfterAnim()
    {
        gameObject.SetActive(false);
    }

}
