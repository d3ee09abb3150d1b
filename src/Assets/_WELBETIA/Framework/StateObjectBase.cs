/*
 * Selects states by enum: each enum value's integer indexes stateList, so subclasses must fill
 * stateList in enum order and create stateMachine before Update or ChangeState runs.
 * IsCurrentState returns false until that machine exists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class StateObjectBase<T, S> : MonoBehaviour where S : Enum
{
    protected List<State<T>> stateList = new List<State<T>>();
    protected StateMachine<T> stateMachine;

    public void ChangeState(S _state)
    {
        stateMachine.ChangeState(stateList[Convert.ToInt32(_state)]);
    }

    public bool IsCurrentState(S _state)
    {
        if (stateMachine == null)
        {
            return false;
        }
        return stateMachine.CurrentState == stateList[Convert.ToInt32(_state)];
    }

    protected virtual void Update()
    {
        stateMachine.Update();
    }
}
