/*
 * Delegate signatures for message and progress notifications; the begin handler gets a total step
 * count and the step handler the current step.
 */
namespace Tellazo.Common
{
    public delegate void MessageEventHandler(object sender, int type, string msg);

    public delegate void MsgEventHandler(object sender, string msg);

    public delegate void ProcessBeginEventHandler(object sender, string msg, int totalStep);

    public delegate void ProcessEndEventHandler(object sender, string msg);

    public delegate void ProcessStepEventHandler(object sender, string msg, int step);
}
