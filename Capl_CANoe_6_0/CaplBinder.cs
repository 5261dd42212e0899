/*
 * Holds the state of the COM-visible CANoe bridge: the application per instance, plus the
 * measurement and CAPL function handles, which are static so every instance shares them. Setting
 * mcMeasurement tries to subscribe the OnInit handler both through reflection and through dynamic
 * binding, logging each attempt on its own. It then logs the events that reflection finds on the
 * measurement's type.
 */
using RadiStandard1;
using System;
using System.Runtime.InteropServices;

namespace Capl_CANoe_6_0
{
    // ReSharper disable InconsistentNaming
    [Guid("4A3082CD-9616-3E22-A4C8-71329F2C7AF6")]
    [ComVisible(true)]
    [ProgId("Capl_CANoe_6_0.CaplBinder")]
    public partial class CaplBinder
    {
        /// <summary>
        /// Init_DLL sets this only when it creates the application, so it stays null on an instance
        /// that reused a running measurement.
        /// </summary>
        private dynamic mcApp;
        /// <summary>
        /// One measurement for all instances, which lets a later Init_DLL on any instance find it
        /// running and reuse it.
        /// </summary>
        private static dynamic mcSharedMeasurement;

        public dynamic mcMeasurement
        {
            get { return mcSharedMeasurement; }
            set
            {
                // Stored before the null check, so assigning null clears the shared measurement
                // for every instance without subscribing anything.
                mcSharedMeasurement = value;


                if (mcSharedMeasurement != null)
                {
                    try
                    {
                        AddEvent(mcSharedMeasurement, "OnInit", this, "mcMeasurement_OnInit");
                        new RadiLogEntry("CANoe", "Succeed: AddingEvent using Reflection").Log("Note");
                    }
                    catch (Exception)
                    {
                        new RadiLogEntry("CANoe", "Failed: AddingEvent using Reflection").Log("Note");
                    }

                    // Uses dynamic binding on the runtime object: if that object has no OnInit
                    // event that takes an Action, the binder throws and only the failure is
                    // logged. Removing a delegate equal to an attached one, with the same method
                    // and the same instance, takes off one copy.
                    try
                    {
                        // Takes off the handler that reflection may have attached, so it runs once per event.
                        mcSharedMeasurement.OnInit -= new Action(mcMeasurement_OnInit);
                        mcSharedMeasurement.OnInit += new Action(mcMeasurement_OnInit);

                        new RadiLogEntry("CANoe", "Succeed: AddingEvent using Action").Log("Note");
                    }
                    catch (Exception)
                    {
                        new RadiLogEntry("CANoe", "Failed: AddingEvent using Action").Log("Note");
                    }
                    Type measurementType = mcSharedMeasurement.GetType();
                    var events = measurementType.GetEvents();
                    new RadiLogEntry("CANoe", "ReflectedEvents: " + events.Length).Log("Note");
                    for (var i = 0; i != events.Length; i++)
                    {
                        new RadiLogEntry("CANoe", "ReflectedEvents: " + events[i]).Log("Note");
                    }
                }
            }
        }

        /// <summary>
        /// True when the measurement was running before this instance's Init_DLL. In that case
        /// DeInit_DLL leaves it running.
        /// </summary>
        private bool mbMeasurementRunningBeforeInit = false;

        private static dynamic mcFreq;
        private static dynamic mcCarrierLevel;
        private static dynamic mcForwardPower;
        private static dynamic mcReflectedPower;
        private static dynamic mcNetPower;
        private static dynamic mcAverageField;
        private static dynamic mcCalculatedField;
        private static dynamic mcCurrent;
        private static dynamic mcCalculatedCurrent;
        private static dynamic mcSensorPower;
        private static dynamic mcDwellTimeStart;
        private static dynamic mcDwellTimeStop;
        private static dynamic mcPulseModulation_Internal;
        private static dynamic mcFrequencyModulation_Internal;
        private static dynamic mcAmplitudeModulation_Internal;
        private static dynamic mcPulseModulation_External;
        private static dynamic mcFrequencyModulation_External;
        private static dynamic mcAmplitudeModulation_External;
        private static dynamic mcModulationOn;
        private static dynamic mcModulationOff;
        private static dynamic mcAntennaStart;
        private static dynamic mcAntennaStop;
        private static dynamic mcAntennaPercentage;
        private static dynamic mcAntennaPolarisation;
        private static dynamic mcAntennaPolarisationChanged;
        private static dynamic mcTurnTableStart;
        private static dynamic mcTurnTableStop;
        private static dynamic mcTurnTablePercentage;
    }
}
