/*
 * Event arguments that carry one boolean outcome, fixed at construction.
 */
using System;

public class MyActionResult : EventArgs
{
    private bool _result;

    public MyActionResult(bool result)
    {
        _result = result;
    }

    public bool result
    {
        get { return _result; }
    }
}
