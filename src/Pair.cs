/// <summary>
/// Mutable generic holder for two values of independent types, read and written through First and
/// Second.
/// </summary>
public class Pair<T, U>
{
    protected T first;

    public T First
    {
        get { return first; }
        set { first = value; }
    }
    protected U second;

    public U Second
    {
        get { return second; }
        set { second = value; }
    }

    public Pair(T f, U s)
    {
        first = f;
        second = s;
    }
}
