using System;
using System.Windows.Forms;
using RadiStandard1;
using Microsoft.VisualBasic;

namespace Capl_CANoe_6_0;

public partial class CaplBinder
{
    public bool Init_DLL()
    {
        var flag = false;
        try
        {
            var flag2 = true;
            try
            {
                var flag3 = mcMeasurement != null && mcMeasurement.Running;
                if (flag3)
                {
                    new RadiLogEntry("CANoe", "Init_DLL Continue instance").Log("Note");
                    mbMeasurementRunningBeforeInit = true;
                    flag2 = false;
                    flag = true;
                }
            }
            catch (Exception ex)
            {
                new RadiLogEntry("CANoe", "Init_DLL !RLOutput").Log("Warning", new string[]
                {
                    "message",
                    "The CANoe application should not need a reload, yet something went wrong",
                    "Err",
                    ex.Message
                });
            }

            if (flag2)
            {
                new RadiLogEntry("CANoe", "Init_DLL New instance").Log("Note");
                mcApp = Interaction.CreateObject("CANoe.Application");
                if (mcApp != null)
                {
                    WaitForAction();
                    mcMeasurement = mcApp.Measurement;
                    if (mcMeasurement != null)
                    {
                        var flag4 = mcMeasurement.Running;
                        if (flag4)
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
                        flag = true;
                    }
                }
            }
        }
        catch (Exception ex2)
        {
            new RadiLogEntry("CANoe", "CaplBinder_6_0_InitFail").Log("Note", new[] { "Err", ex2.Message });
            MessageBox.Show(ex2.Message);
        }

        new RadiLogEntry("CANoe", "Init_DLL Finished").Log("Note");
        return flag;
    }


    public void DeInit_DLL()
    {
        var flag = !mbMeasurementRunningBeforeInit && mcApp != null;

        var flag2 = flag && mcMeasurement != null;
        if (flag2)
        {
            new RadiLogEntry("CANoe", "DeInit_DLL").Log("Note");
            mcMeasurement.Stop();
        }
        else
        {
            new RadiLogEntry("CANoe", "DeInit_DLL").Log("Note", new[]
            {
                "Status",
                "CANoe test/Measurement is not stopped at this deconstruction"
            });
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
