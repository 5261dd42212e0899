/*
 * Looks up every CAPL function that the forwarders call and stores each handle in its static
 * field. Because the fields are static, every CaplBinder instance calls through the same handles.
 */
using RadiStandard1;

namespace Capl_CANoe_6_0;

public partial class CaplBinder
    {

        /// <summary>
        /// Runs when the measurement raises OnInit, which the mcMeasurement setter subscribes to
        /// and Init_DLL triggers by starting the measurement. It reads mcApp of the instance it was
        /// subscribed on. If a lookup throws, the lookups after it are skipped and those fields
        /// keep their earlier values, which are null before the first run; a null handle makes its
        /// forwarder do nothing.
        /// </summary>
        private void mcMeasurement_OnInit()
        {

            new RadiLogEntry("CANoe", "Init CAPL functions").Log("Note");

            mcFreq = mcApp.CAPL.GetFunction("Test_Frequency");
            mcCarrierLevel = mcApp.CAPL.GetFunction("Test_Carrier_Level");
            mcForwardPower = mcApp.CAPL.GetFunction("Test_Forward_Power");
            mcReflectedPower = mcApp.CAPL.GetFunction("Test_Reflected_Power");
            mcNetPower = mcApp.CAPL.GetFunction("Test_Net_Power");
            mcAverageField = mcApp.CAPL.GetFunction("Test_Average_Field");
            mcCalculatedField = mcApp.CAPL.GetFunction("Test_Calculated_Field");
            // Some field names differ from the CAPL names: the handle for Test_Measured_Current is
            // kept in mcCurrent, and the one for Test_Calculated_Current in mcCalculatedCurrent.
            mcCurrent = mcApp.CAPL.GetFunction("Test_Measured_Current");
            mcSensorPower = mcApp.CAPL.GetFunction("Test_Sensor_Power");
            mcCalculatedCurrent = mcApp.CAPL.GetFunction("Test_Calculated_Current");
            mcDwellTimeStart = mcApp.CAPL.GetFunction("Test_DwellTime_Start");
            mcDwellTimeStop = mcApp.CAPL.GetFunction("Test_DwellTime_Stop");
            mcAmplitudeModulation_Internal = mcApp.CAPL.GetFunction("Test_Amplitude_Modulation_Internal");
            mcPulseModulation_Internal = mcApp.CAPL.GetFunction("Test_Pulse_Modulation_Internal");
            mcFrequencyModulation_Internal = mcApp.CAPL.GetFunction("Test_Frequency_Modulation_Internal");
            mcAmplitudeModulation_External = mcApp.CAPL.GetFunction("Test_Amplitude_Modulation_External");
            mcPulseModulation_External = mcApp.CAPL.GetFunction("Test_Pulse_Modulation_External");
            mcFrequencyModulation_External = mcApp.CAPL.GetFunction("Test_Frequency_Modulation_External");
            mcModulationOn = mcApp.CAPL.GetFunction("Test_Modulation_On");
            mcModulationOff = mcApp.CAPL.GetFunction("Test_Modulation_Off");
            mcAntennaStart = mcApp.CAPL.GetFunction("Antenna_Movement_Started");
            mcAntennaStop = mcApp.CAPL.GetFunction("Antenna_Movement_Stopped");
            mcAntennaPercentage = mcApp.CAPL.GetFunction("Antenna_Movement_Percentage");
            mcAntennaPolarisation = mcApp.CAPL.GetFunction("Antenna_Movement_Changing_Polarisation");
            mcAntennaPolarisationChanged = mcApp.CAPL.GetFunction("Antenna_Polarisation_Changed");
            mcTurnTableStart = mcApp.CAPL.GetFunction("TurnTable_Movement_Started");
            mcTurnTableStop = mcApp.CAPL.GetFunction("TurnTable_Movement_Stopped");
            mcTurnTablePercentage = mcApp.CAPL.GetFunction("TurnTable_Movement_Turning_Percentage");

            // Logged only when every lookup above finished without throwing.
            new RadiLogEntry("CANoe", "Init CAPL functions finished").Log("Note");

        }
    }
