/*
 * Exposes a class to COM under a fixed ProgId and Guid, and keeps one measurement object shared by
 * every instance. Assigning that measurement tries to hook its OnInit event to
 * mcMeasurement_OnInit in two ways, first through the AddEvent helper and then through dynamic
 * event syntax. Each attempt logs whether it succeeded or failed. It then logs how many events
 * reflection finds on the object's runtime type, followed by each one.
 */
using System;

namespace CanAnalyser6_0_50
{
    [System.Runtime.InteropServices.ProgId("CanAnalyser6_0_50.CaplAnalyser")]
    [System.Runtime.InteropServices.Guid("DF005F6D-9907-30D9-AED7-2EDF1C7CFD72")]
    [System.Runtime.InteropServices.ComVisible(true)]
    public partial class CaplAnalyzer
    {
        private dynamic mcApp;
        /// <summary>
        /// Static, so a value set through any instance replaces the measurement seen by all
        /// instances.
        /// </summary>
        private static dynamic mcSharedMeasurement;

        public dynamic mcMeasurement
        {
            get
            {
                return mcSharedMeasurement;
            }

            set
            {
                // Stored before the null check, so assigning null clears the shared measurement
                // for everyone and skips all event wiring and logging.
                mcSharedMeasurement = value;
                if (mcSharedMeasurement != null)
                {
                    try
                    {
                        // A throw here is caught and only logged, so the dynamic attempt below
                        // still runs either way.
                        AddEvent(mcSharedMeasurement, "OnInit", this, "mcMeasurement_OnInit");
                        new RadiStandard1.RadiLogEntry("CANalyzer", "Succeed: AddingEvent using Reflection").Log("Note");
                    }
                    catch (Exception)
                    {
                        new RadiStandard1.RadiLogEntry("CANalyzer", "Failed: AddingEvent using Reflection").Log("Note");
                    }

                    try
                    {
                        // Bound at run time through dynamic dispatch. The handler that reflection may
                        // have attached is taken off first, so it runs once per event. If the object
                        // has no OnInit event that accepts an Action, the binder throws and only the
                        // failure is logged.
                        mcSharedMeasurement.OnInit -= new Action(mcMeasurement_OnInit);
                        mcSharedMeasurement.OnInit += new Action(mcMeasurement_OnInit);
                        new RadiStandard1.RadiLogEntry("CANalyzer", "Succeed: AddingEvent using Action").Log("Note");
                    }
                    catch (Exception)
                    {
                        new RadiStandard1.RadiLogEntry("CANalyzer", "Failed: AddingEvent using Action").Log("Note");
                    }

                    // GetType is dispatched dynamically and its result cast to Type. GetEvents
                    // with no arguments lists only public events.
                    System.Reflection.EventInfo[] events = ((Type)mcSharedMeasurement.GetType()).GetEvents();
                    new RadiStandard1.RadiLogEntry("CANalyzer", "ReflectedEvents: " + events.Length.ToString()).Log("Note");
                    // On an empty array only the count of zero is logged.
                    for (int i = 0; i != events.Length; i++)
                    {
                        new RadiStandard1.RadiLogEntry("CANalyzer", "ReflectedEvents: " + events[i].ToString()).Log("Note");
                    }
                }
            }
        }

        /// <summary>
        /// An instance field, unlike the measurement and the values below, which are shared across
        /// instances.
        /// </summary>
        private bool mbMeasurementRunningBeforeInit;

        /// <summary>
        /// Each value is static and typed as object, so every instance reads and writes the same
        /// slot whatever is stored there.
        /// </summary>
        private static object mcFreq;
        private static object mcCarrierLevel;
        private static object mcForwardPower;
        private static object mcReflectedPower;
        private static object mcNetPower;
        private static object mcAverageField;
        private static object mcCalculatedField;
        private static object mcCurrent;
        private static object mcCalculatedCurrent;
        private static object mcSensorPower;
        private static object mcDwellTimeStart;
        private static object mcDwellTimeStop;
        private static object mcPulseModulation_Internal;
        private static object mcFrequencyModulation_Internal;
        private static object mcAmplitudeModulation_Internal;
        private static object mcPulseModulation_External;
        private static object mcFrequencyModulation_External;
        private static object mcAmplitudeModulation_External;
        private static object mcModulationOn;
        private static object mcModulationOff;
        private static object mcAntennaStart;
        private static object mcAntennaStop;
        private static object mcAntennaPercentage;
        private static object mcAntennaPolarisation;
        private static object mcAntennaPolarisationChanged;
        private static object mcTurnTableStart;
        private static object mcTurnTableStop;
        private static object mcTurnTablePercentage;
    }
}
