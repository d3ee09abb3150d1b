/// <summary>
/// Base for one state of an owner T, which is entered, executed repeatedly, then exited.
/// </summary>
public abstract class State<T>
{
    protected T Owner { get; private set; }

    public State(T _owner)
    {
        Owner = _owner;
    }

    public abstract void Enter();
    public abstract void Execute();
    public abstract void Exit();
}
