/*
 * Each frame adds elapsed time; every time more than one second has built up, it sends hitWithFire
 * and a one-point gotHit up the hierarchy, and it destroys its own object after four such ticks.
 */
using UnityEngine;

[System.Serializable]
public class burnEnemy : UnityEngine.MonoBehaviour
{
    private float counter;
    private int burnTimes;
    
    public virtual void  Update()
    {
        counter = counter + Time.deltaTime;
        if (counter > 1)
        {
            //burn
            this.SendMessageUpwards("hitWithFire", SendMessageOptions.DontRequireReceiver);
            this.SendMessageUpwards("gotHit", 1, SendMessageOptions.DontRequireReceiver);
            counter = 0;
            burnTimes++;
        }
        if (burnTimes >= 4)
        {
            Destroy(this.gameObject);
        }
    }
}
