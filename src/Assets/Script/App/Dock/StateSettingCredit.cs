/*
 * Settings-menu Credit state whose Enter, Execute and Exit are all empty; SettingUI checks the
 * current state in each handler itself.
 */
using UnityEngine;

public class StateSettingCredit : State<SettingUI>
{
    public StateSettingCredit(SettingUI owner) : base(owner)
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
