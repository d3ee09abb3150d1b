/*
 * Settings-menu Wait state whose Enter, Execute and Exit are all empty; SettingUI checks the
 * current state in each handler itself.
 */
using UnityEngine;

public class StateSettingWait : State<SettingUI>
{
    public StateSettingWait(SettingUI owner) : base(owner)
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
