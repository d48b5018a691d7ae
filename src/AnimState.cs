using UnityEngine;

public class AnimState
{
    public string name;
    public string animName;

    public float hold;
    public int priority = 0;
    public float blend;
    public bool looping = false;
    public bool upperOnly = false; // -- Affects only the upper half of the body (i.e., attacks)
    public float speed;

    // -- Move Speed Vars -- Only matters for states that can move the object
    public float runSpeed = 0;
    public float walkSpeed = 0;

    public AnimState()
    {

    }

    public AnimState Copy()
    {
        return (AnimState)MemberwiseClone();
    }
}
