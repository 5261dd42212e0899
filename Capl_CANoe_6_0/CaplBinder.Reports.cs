/*
 * Forwards measurement reports and test-sequence events to CallFunction, each method passing one
 * mc-prefixed member plus zero, one or two double arguments, none checked or converted. The
 * dwell-time methods, both amplitude-modulation methods and internal frequency modulation first
 * write a Note log entry tagged CANoe with the member's name, then make the call; the others only
 * call. No method keeps state or returns a result, so call order is left to the caller.
 */
namespace Capl_CANoe_6_0
{
    public partial class CaplBinder
    {
        /// <summary>
        /// Passes the power value unchanged; the same shape repeats through Test_Sensor_Power, with
        /// only the member passed changing.
        /// </summary>
        public void Test_Forward_Power(double mdPowerIndBm)
        {
            CallFunction(mcForwardPower, mdPowerIndBm);
        }

        public void Test_Reflected_Power(double mdPowerIndBm)
        {
            CallFunction(mcReflectedPower, mdPowerIndBm);
        }

        public void Test_Net_Power(double mdPowerIndBm)
        {
            CallFunction(mcNetPower, mdPowerIndBm);
        }

        public void Test_Average_Field(double mdFieldVm)
        {
            CallFunction(mcAverageField, mdFieldVm);
        }

        public void Test_Calculated_Field(double mdFieldVm)
        {
            CallFunction(mcCalculatedField, mdFieldVm);
        }

        public void Test_Measured_Current(double mdCurrentInmA)
        {
            CallFunction(mcCurrent, mdCurrentInmA);
        }

        public void Test_Calculated_Current(double mdCurrentInmA)
        {
            CallFunction(mcCalculatedCurrent, mdCurrentInmA);
        }

        public void Test_Sensor_Power(double mdPowerIndBm)
        {
            CallFunction(mcSensorPower, mdPowerIndBm);
        }

        public void Test_DwellTime_Start()
        {
            // The log entry is written before the call, so it is recorded even if CallFunction
            // then throws.
            new RadiStandard1.RadiLogEntry("CANoe", "mcDwellTimeStart").Log("Note");

            CallFunction(mcDwellTimeStart);
        }

        public void Test_DwellTime_Stop()
        {
            new RadiStandard1.RadiLogEntry("CANoe", "mcDwellTimeStop").Log("Note");

            CallFunction(mcDwellTimeStop);
        }

        /// <summary>
        /// Frequency and depth reach CallFunction in this order; swapping the arguments changes
        /// which value comes first.
        /// </summary>
        public void Test_Amplitude_Modulation_Internal(double mdFreqency, double mdDepth)
        {
            new RadiStandard1.RadiLogEntry("CANoe", "mcAmplitudeModulation_Internal").Log("Note");

            CallFunction(mcAmplitudeModulation_Internal, mdFreqency, mdDepth);
        }

        public void Test_Amplitude_Modulation_External()
        {
            new RadiStandard1.RadiLogEntry("CANoe", "mcAmplitudeModulation_External").Log("Note");

            CallFunction(mcAmplitudeModulation_External);
        }

        public void Test_Frequency_Modulation_Internal(double mdFreqency, double dmShift)
        {
            new RadiStandard1.RadiLogEntry("CANoe", "mcFrequencyModulation_Internal").Log("Note");

            CallFunction(mcFrequencyModulation_Internal, mdFreqency, dmShift);
        }

        /// <summary>
        /// Unlike the internal variant, no log entry is written here, nor in the pulse and
        /// modulation on/off methods below.
        /// </summary>
        public void Test_Frequency_Modulation_External()
        {
            CallFunction(mcFrequencyModulation_External);
        }

        public void Test_Pulse_Modulation_Internal(double mdFreqency, double mdWidth)
        {
            CallFunction(mcPulseModulation_Internal, mdFreqency, mdWidth);
        }

        public void Test_Pulse_Modulation_External()
        {
            CallFunction(mcPulseModulation_External);
        }

        public void Test_Modulation_On()
        {
            CallFunction(mcModulationOn);
        }

        public void Test_Modulation_Off()
        {
            CallFunction(mcModulationOff);
        }

        /// <summary>
        /// The target value is forwarded as given, with no range check here.
        /// </summary>
        public void Antenna_Movement_Started(double target)
        {
            CallFunction(mcAntennaStart, target);
        }
    }
}
