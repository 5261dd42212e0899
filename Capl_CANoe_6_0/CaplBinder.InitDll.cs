/*
 * Connects to the CANoe automation server the same way as the CANalyzer variant, differing only in
 * the ProgId and the log source. Init_DLL reuses the shared measurement or starts it again,
 * recording whether it was running. DeInit_DLL stops the measurement only when it was not running
 * before Init_DLL.
 */
using System;
using System.Windows.Forms;
using RadiStandard1;
using Microsoft.VisualBasic;

namespace Capl_CANoe_6_0;

public partial class CaplBinder
{
    /// <summary>
    /// Returns true when a running measurement is reused or a new one is started. Returns false
    /// when CreateObject yields null, when the measurement is null, or when anything throws; a
    /// thrown exception is also shown in a message box.
    /// </summary>
    public bool Init_DLL()
    {
        var functionReturnValue = false;
        try
        {
            var blnNew = true;
            try
            {
                if (mcMeasurement != null && mcMeasurement.Running)
                {
                    new RadiLogEntry("CANoe", "Init_DLL Continue instance").Log("Note");
                    mbMeasurementRunningBeforeInit = true;
                    blnNew = false;
                    functionReturnValue = true;
                }
            }
            catch (Exception ex)
            {
                new RadiLogEntry("CANoe", "Init_DLL !RLOutput").Log("Warning", "message", "The CANoe application should not need a reload, yet something went wrong", "Err", ex.Message);
            }

            if (blnNew)
            {
                new RadiLogEntry("CANoe", "Init_DLL New instance").Log("Note");
                mcApp = Interaction.CreateObject("CANoe.Application");
                if (mcApp != null)
                {
                    WaitForAction();
                    // Assigning through the property subscribes mcMeasurement_OnInit to OnInit
                    // before Start is called below, so the CAPL lookups happen during that start.
                    mcMeasurement = mcApp.Measurement;
                    if (mcMeasurement != null)
                    {
                        if (mcMeasurement.Running)
                        {
                            new RadiLogEntry("CANoe", "CaplBinder_6_0_Init AlreadyRun").Log("Note");
                            mbMeasurementRunningBeforeInit = true;
                            mcMeasurement.Stop();
                            WaitForAction();
                        }
                        else
                        {
                            new RadiLogEntry("CANoe", "CaplBinder_6_0_Init NewRun").Log("Note");
                            mbMeasurementRunningBeforeInit = false;
                        }

                        mcMeasurement.Start();
                        WaitForAction();
                        functionReturnValue = true;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            new RadiLogEntry("CANoe", "CaplBinder_6_0_InitFail").Log("Note", "Err", ex.Message);
            MessageBox.Show(ex.Message);
        }

        new RadiLogEntry("CANoe", "Init_DLL Finished").Log("Note");
        return functionReturnValue;
    }


    /// <summary>
    /// When mcApp is null, as after reusing a running measurement or when Init_DLL was never
    /// called, the measurement is left as it is and only a status line is logged.
    /// </summary>
    public void DeInit_DLL()
    {
        if (!mbMeasurementRunningBeforeInit && mcApp != null && mcMeasurement != null)
        {
            new RadiLogEntry("CANoe", "DeInit_DLL").Log("Note");
            mcMeasurement.Stop();
        }
        else
        {
            new RadiLogEntry("CANoe", "DeInit_DLL").Log("Note", "Status", "CANoe test/Measurement is not stopped at this deconstruction");
        }
    }

    public void Test_Frequency(double mdFreqMHz)
    {
        CallFunction(mcFreq, mdFreqMHz);
    }

    public void Test_Carrier_Level(double mdPowerIndBm)
    {
        CallFunction(mcCarrierLevel, mdPowerIndBm);
    }
}
