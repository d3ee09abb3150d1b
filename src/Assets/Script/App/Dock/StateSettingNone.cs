/*
 * Settings-menu None state whose Enter, Execute and Exit are all empty; SettingUI checks the
 * current state in each handler itself.
 */
using UnityEngine;

public class StateSettingNone : State<SettingUI>
{
    public StateSettingNone(SettingUI owner) : base(owner)
    {

    }


    public override void Enter()
    {
    }

    public override void Execute()
    {
    }



    public override void Exit()
    {
    }
}
