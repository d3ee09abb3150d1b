/// <summary>
/// Keeps one current state: ChangeState exits the old one, if set, before entering the new one, and
/// Update needs a state already set.
/// </summary>
public class StateMachine<T>
{
    State<T> m_CurrentState;

    public State<T> CurrentState { get { return m_CurrentState; } }

    public void ChangeState(State<T> _state)
    {
        if (m_CurrentState != null)
        {
            m_CurrentState.Exit();
        }
        m_CurrentState = _state;
        m_CurrentState.Enter();
    }

    public void Update()
    {
        m_CurrentState.Execute();
    }
}
