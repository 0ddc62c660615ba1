using UnityEngine;

/// <summary>
/// All common code goes here
/// </summary>
public abstract class ACommon : MonoBehaviour
{
    /// <summary>
    /// Test adds 2 in Start, while FinalTest overrides INC to subtract 8 and logs -2.
    /// </summary>
    protected int _x = 10;

    abstract protected void Start();

    abstract protected void Update();
}

// enherit all common logic from ACommon
/// <summary>
/// Base test class.
/// </summary>
public class Test : ACommon
{
    protected override void Start()
    {
        INC();
    }

    protected override void Update()
    {
    }

    protected virtual void INC()
    {
        _x += 2;
    }
}

/// <summary>
/// Final test.
/// </summary>
public class FinalTest : Test
{
    protected override void INC()
    {
        _x -= 8;

        Debug.Log(_x);
    }
}
