/*
 * Connects to the CANalyzer automation server, leaves its measurement running for the CAPL
 * forwarders, and on teardown stops it only if it was not running before. Init_DLL either reuses a
 * running measurement, which is held in a static shared by all instances, or creates the
 * application and starts its measurement again. It records in mbMeasurementRunningBeforeInit
 * whether the measurement had been running, and DeInit_DLL reads that flag. The Test_ methods pass
 * one value to a CAPL function handle; a null handle makes the call do nothing.
 */
using System;
using System.Windows.Forms;
using RadiStandard1;
using Microsoft.VisualBasic;

namespace CanAnalyser6_0_50
{
    public partial class CaplAnalyzer
    {
        public bool Init_DLL()
        {
            bool functionReturnValue = false;
            try
            {
                bool blnNew = true;
                try
                {
                    // A running shared measurement is reused without creating an application.
                    // mcApp stays null on this instance, and DeInit_DLL accepts that because the
                    // flag is set to true here.
                    if (mcMeasurement != null && mcMeasurement.Running)
                    {
                        new RadiLogEntry("CANalyzer", "Init_DLL Continue instance").Log("Note");
                        mbMeasurementRunningBeforeInit = true;
                        blnNew = false;
                        functionReturnValue = true;
                    }
                }
                catch (Exception ex)
                {
                    // A failure while reading Running is only logged. blnNew is still true, so the
                    // code goes on to create a new application.
                    new RadiLogEntry("CANalyzer", "Init_DLL !RLOutput").Log("Warning", "message", "The CANalyzer application should not need a reload, yet something went wrong", "Err", ex.Message);
                }

                if (blnNew)
                {
                    new RadiLogEntry("CANalyzer", "Init_DLL New instance").Log("Note");
                    mcApp = Interaction.CreateObject("CANalyzer.Application");
                    if (mcApp != null)
                    {
                        WaitForAction();
                        mcMeasurement = mcApp.Measurement;
                        if (mcMeasurement != null)
                        {
                            if (mcMeasurement.Running)
                            {
                                new RadiLogEntry("CANalyzer", "CaplBinder_6_0_Init AlreadyRun").Log("Note");
                                mbMeasurementRunningBeforeInit = true;
                                // A running measurement is stopped and then started again, because
                                // starting is what raises OnInit, the event whose handler looks up
                                // the CAPL function handles.
                                mcMeasurement.Stop();
                                WaitForAction();
                            }
                            else
                            {
                                new RadiLogEntry("CANalyzer", "CaplBinder_6_0_Init NewRun").Log("Note");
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
                new RadiLogEntry("CANalyzer", "CaplBinder_6_0_InitFail").Log("Note", "Err", ex.Message);
                MessageBox.Show(ex.Message);
            }

            new RadiLogEntry("CANalyzer", "Init_DLL Finished").Log("Note");
            return functionReturnValue;
        }
        public void DeInit_DLL()
        {
            if (!mbMeasurementRunningBeforeInit && mcApp != null && mcMeasurement != null)
            {
                new RadiLogEntry("CANalyzer", "DeInit_DLL").Log("Note");
                mcMeasurement.Stop();
            }
            else
            {
                new RadiLogEntry("CANalyzer", "DeInit_DLL").Log("Note", "Status", "CANalyzer test/Measurement is not stopped at this deconstruction");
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
}
