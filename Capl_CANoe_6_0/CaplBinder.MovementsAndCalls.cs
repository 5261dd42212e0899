using System;

using System.Threading;
using RadiStandard1;

namespace Capl_CANoe_6_0;

public partial class CaplBinder
{
    public void Antenna_Movement_Stopped(double position)
    {
        CallFunction(mcAntennaStop, position);
    }

    public void Antenna_Movement_Percentage(double percentage)
    {
        CallFunction(mcAntennaPercentage, percentage);
    }

    public void Antenna_Movement_Changing_Polarisation(double target)
    {
        CallFunction(mcAntennaPolarisation, target);
    }

    public void Antenna_Polarisation_Changed(double target)
    {
        CallFunction(mcAntennaPolarisationChanged, target);
    }

    public void TurnTable_Movement_Started(double target) 
    {
        CallFunction(mcTurnTableStart, target);
    }

    public void TurnTable_Movement_Stopped(double position)
    {
        CallFunction(mcTurnTableStop, position);
    }

    public void TurnTable_Movement_Turning_Percentage(double percentage)
    {
        CallFunction(mcTurnTablePercentage, percentage);
    }

    /// <summary>
    /// Simple API call from .NET to Capl function name specifed for CANoe
    /// </summary>
    /// <param name="rcObj"></param>
    private void CallFunction(dynamic rcObj)
    {
        if (rcObj != null)
        {
            try
            {
                rcObj.Call();
            }
            catch
            {
                new RadiLogEntry("CANoe", "CallFunction() Exception caught").Log("Note");
            }
        }
    }
    /// <summary>
    /// Simple API call from .NET to Capl function name(x) specified for CANoe.
    /// </summary>
    /// <param name="rcObj"></param>
    /// <param name="Arg1"></param>
    private void CallFunction(dynamic rcObj, double Arg1)
    {
        if (rcObj != null)
        {
            try
            {
                rcObj.Call(Arg1);
            }
            catch
            {
                new RadiLogEntry("CANoe", "CallFunction(Arg1) Exception caught").Log("Note");
            }

        }
    }
    /// <summary>
    /// Simple API call from .NET to Capl function name(x y) specified for CANoe.
    /// </summary>
    /// <param name="rcObj"></param>
    /// <param name="Arg1"></param>
    /// <param name="Arg2"></param>
    private void CallFunction(dynamic rcObj, double Arg1, double Arg2)
    {
        if (rcObj != null)
        {
            try
            {
                rcObj.Call(Arg1, Arg2);
            }
            catch
            {
                new RadiLogEntry("CANoe", "CallFunction(Arg1, Arg2) Exception caught").Log("Note");

            }
        }
    }

    /// <summary>
    /// Wait for action to complete.
    /// </summary>
    private void WaitForAction()
    {
        Thread.Sleep(500);
    }
    /// <summary>
    /// Simple API call from .NET to Capl event handler specified for CANoe.
    /// </summary>
    /// <param name="cEventObject"></param>
    /// <param name="sEvent"></param>
    /// <param name="cHandlerObject"></param>
    /// <param name="sHandler"></param>
    private void AddEvent(dynamic cEventObject, string sEvent, object cHandlerObject, string sHandler)
    {
        var eventInfo = ((Type)cEventObject.GetType()).GetEvent(sEvent);
        var eventType = eventInfo.EventHandlerType;
        var methodInfo = cHandlerObject.GetType().GetMethod(sHandler, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        if (methodInfo == null)
        {
            methodInfo = cHandlerObject.GetType().GetMethod(sHandler);
        }
        var handler = Delegate.CreateDelegate(eventType, cHandlerObject, methodInfo);
        System.Reflection.MethodInfo method = eventInfo.GetAddMethod();
        method.Invoke(cEventObject, new object[] { handler });
    }
}
