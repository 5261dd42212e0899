/*
 * Forwards antenna and turntable movement reports to CAPL function handles. It also holds the
 * helpers that the rest of CaplAnalyzer uses: CallFunction for zero, one or two arguments, a fixed
 * delay, and event subscription through reflection. Each forwarder passes its value unchanged to a
 * static handle.
 */
using System;
using RadiStandard1;

namespace CanAnalyser6_0_50;

public partial class CaplAnalyzer
{
    #region event-stuff, caution: private

    public void Antenna_Movement_Started(double target)
    {
        this.CallFunction(mcAntennaStart, target);
    }

    public void Antenna_Movement_Stopped(double position)
    {
        this.CallFunction(mcAntennaStop, position);
    }

    public void Antenna_Movement_Percentage(double percentage)
    {
        this.CallFunction(mcAntennaPercentage, percentage);
    }

    public void Antenna_Movement_Changing_Polarisation(double target)
    {
        this.CallFunction(mcAntennaPolarisation, target);
    }

    public void Antenna_Polarisation_Changed(double target)
    {
        this.CallFunction(mcAntennaPolarisationChanged, target);
    }

    public void TurnTable_Movement_Started(double target)
    {
        this.CallFunction(mcTurnTableStart, target);
    }

    public void TurnTable_Movement_Stopped(double position)
    {
        this.CallFunction(mcTurnTableStop, position);
    }

    public void TurnTable_Movement_Turning_Percentage(double percentage)
    {
        this.CallFunction(mcTurnTablePercentage, percentage);
    }

    #endregion event-stuff, caution: private

    /// <summary>
    /// Calls the handle through dynamic binding. A null handle is skipped, and any exception from
    /// the call is swallowed after a log line, so a missing or failing CAPL function never reaches
    /// the caller.
    /// </summary>
    private void CallFunction(dynamic rcObj)
    {
        if (rcObj != null)
        {
            try
            {
                rcObj.Call();
            }
            catch (Exception)
            {
                new RadiLogEntry("CANalyzer", "CallFunction() Exception caught").Log("Note");
            }
        }
    }

    private void CallFunction(dynamic rcObj, double Arg1)
    {
        if (rcObj != null)
        {
            try
            {
                rcObj.Call(Arg1);
            }
            catch (Exception)
            {
                new RadiLogEntry("CANalyzer", "CallFunction(arg1) Exception caught").Log("Note");
            }
        }
    }

    private void CallFunction(dynamic rcObj, double Arg1, double Arg2)
    {
        if (rcObj != null)
        {
            try
            {
                rcObj.Call(Arg1, Arg2);
            }
            catch (Exception)
            {
                new RadiLogEntry("CANalyzer", "CallFunction(arg1, arg2) Exception caught").Log("Note");
            }
        }
    }


    /// <summary>
    /// Blocks the calling thread for a fixed 500 ms. Init_DLL uses it after creating the
    /// application and after each stop or start.
    /// </summary>
    private void WaitForAction()
    {
        System.Threading.Thread.Sleep(500);
    }

    /// <summary>
    /// Subscribes a named method of cHandlerObject to a named event of cEventObject, using
    /// reflection on their runtime types. The handler is looked up first among non-public instance
    /// methods, then among public ones. A missing event or method throws here, through a null
    /// EventInfo or a null method passed to CreateDelegate; the mcMeasurement setter catches and
    /// logs this.
    /// </summary>
    private void AddEvent(dynamic cEventObject, string sEvent, object cHandlerObject, string sHandler)
    {
        System.Reflection.EventInfo vEvent = cEventObject.GetType().GetEvent(sEvent);
        System.Type eventType = vEvent.EventHandlerType;

        System.Reflection.MethodInfo vHandler = cHandlerObject.GetType().GetMethod(sHandler, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);

        if (vHandler == null)
        {
            vHandler = cHandlerObject.GetType().GetMethod(sHandler);
        }

        System.Delegate vDelegate = System.Delegate.CreateDelegate(eventType, cHandlerObject, vHandler);
        System.Reflection.MethodInfo vEventAdd = vEvent.GetAddMethod();
        object[] vAddHandlerParams = {vDelegate};

        vEventAdd.Invoke(cEventObject, vAddHandlerParams);
    }
}
