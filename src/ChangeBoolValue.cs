using UnityEngine;

public class ChangeBoolValue : StateMachineBehaviour
{
    public string boolName;
    public bool value;
    public bool onExitReverse;

    public bool applyOnEnter = false;
    public bool applyOnExit = false;

    //Called by Unity, giving us the behaviour
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        //If the check box is set, execute
        if (applyOnEnter)
        {
            //Access the animator, setting the stated boolean
            animator.SetBool(boolName, value);
        }
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (onExitReverse)
        {
            animator.SetBool(boolName, !value);
        }

        if (applyOnExit)
        {
            //Access the animator, setting the stated boolean
            animator.SetBool(boolName, value);
        }
    }
}
