/*
 * Drives an NPC that turns to face whoever enters its trigger, falls under its own gravity, and
 * notifies learnObj when a target arrives or leaves. A "Player" or "invisible" object entering the
 * trigger becomes the target only if none is held. Its arrival sends "increase". When that same
 * object leaves, "decrease" is sent and the target is cleared, so the two messages come in pairs
 * per target.
 */
using UnityEngine;

public class multiplayerElder : MonoBehaviour
{
    public GameObject learnObj;
    GameObject target;
    CharacterController controller;
    private float origX;
    private float yVel;
    public virtual void Start()
    {
        controller = (GetComponent(typeof(CharacterController)) as CharacterController);
        // The original x scale is kept so facing is always set to plus or minus origX, never by
        // negating the current scale, which could otherwise compound across flips.
        origX = transform.localScale.x;
        var origScale = -origX;
        var tempScale = transform.localScale;
        tempScale.x = origScale;
        transform.localScale = tempScale;
    }
    public virtual void Update()
    {
        if(target != null)
        {
            // A target to the left gives -origX, the same facing Start sets; a target to the right
            // or level with it gives origX.
            if(target.transform.position.x < transform.position.x)
            {
                var origScale = -origX;
                var tempScale = transform.localScale;
                tempScale.x = origScale;
                transform.localScale = tempScale;
            }
            else
            {
                var temp = origX;
                var tempScale = transform.localScale;
                tempScale.x = temp;
                transform.localScale = tempScale;
            }
        }
        if(controller != null)
        {
            if(controller.isGrounded)
            {
                // Each grounded frame resets vertical speed to -1. Airborne, it drops by 50 per
                // second: from -1, after 0.2 s it is -11.
                yVel = -1;
            }
            else
            {
                yVel -= Time.deltaTime * 50;
            }
            controller.Move(new Vector3(0, (yVel * Time.deltaTime), 0));
        }
    }
    [RPC]public virtual void networkHit(int amount)
    {
    }
    public virtual void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player" || other.tag == "invisible")
        {
            // Players pass through this body instead of being pushed by it.
            Physics.IgnoreCollision(other.GetComponent<Collider>(), GetComponent<Collider>());
            // Later entrants are ignored while a target is held, so only one "increase" is
            // outstanding at a time.
            if(target == null)
            {
                target = other.gameObject;
                learnObj.SendMessage("increase", SendMessageOptions.DontRequireReceiver);
            }
        }
    }
    public virtual void OnTriggerExit(Collider other)
    {
        if(other.gameObject == target)
        {
            learnObj.SendMessage("decrease", SendMessageOptions.DontRequireReceiver);
            target = null;
        }
    }
}
