/*
 * Forwards measured and calculated test values and modulation settings to the matching CAPL
 * function handles. CallFunction skips a handle that is null and catches exceptions from the call.
 * Values pass through unchanged, with no unit conversion.
 */
using RadiStandard1;

namespace CanAnalyser6_0_50
{
public partial class CaplAnalyzer
{
  public void Test_Forward_Power(double mdPowerIndBm)
  {
    CallFunction(mcForwardPower,mdPowerIndBm);
  }
  public void Test_Reflected_Power(double mdPowerIndBm)
  {
    CallFunction(mcReflectedPower,mdPowerIndBm);
  }
  public void Test_Net_Power(double mdPowerIndBm)
  {
    CallFunction(mcNetPower,mdPowerIndBm);
  }
  public void Test_Average_Field(double mdFieldVm)
  {
    CallFunction(mcAverageField,mdFieldVm);
  }
  public void Test_Calculated_Field(double mdFieldVm)
  {
    CallFunction(mcCalculatedField,mdFieldVm);
  }
  /// <summary>
  /// The measured current goes to the handle in mcCurrent, while the calculated current goes to
  /// mcCalculatedCurrent.
  /// </summary>
  public void Test_Measured_Current(double mdCurrentInmA)
  {
    CallFunction(mcCurrent,mdCurrentInmA); 
  }
  public void Test_Calculated_Current(double mdCurrentInmA)
  {
    CallFunction(mcCalculatedCurrent,mdCurrentInmA); 
  }
  public void Test_Sensor_Power(double mdPowerIndBm)
  {
    CallFunction(mcSensorPower,mdPowerIndBm);
  }
  /// <summary>
  /// Only the dwell time forwarders, both amplitude modulation forwarders and the internal
  /// frequency modulation forwarder write a log line before the call. That line is written even
  /// when the handle is null.
  /// </summary>
  public void Test_DwellTime_Start()
  {
    new RadiLogEntry("CANalyzer","mcDwellTimeStart").Log("Note");
    CallFunction(mcDwellTimeStart);
  }
  public void Test_DwellTime_Stop()
  {
    new RadiLogEntry("CANalyzer","mcDwellTimeStop").Log("Note");
    CallFunction(mcDwellTimeStop);
  }
  /// <summary>
  /// Both arguments go to the two-argument CallFunction in this order, frequency first.
  /// </summary>
  public void Test_Amplitude_Modulation_Internal(double mdFreqency, double mdDepth)
  {
    new RadiLogEntry("CANalyzer","mcAmplitudeModulation_Internal").Log("Note");
    CallFunction(mcAmplitudeModulation_Internal,mdFreqency,mdDepth);
  }
  public void Test_Amplitude_Modulation_External()
  {
    new RadiLogEntry("CANalyzer","mcAmplitudeModulation_External").Log("Note");
    CallFunction(mcAmplitudeModulation_External);
  }
  public void Test_Frequency_Modulation_Internal(double mdFreqency, double dmShift)
  {
    new RadiLogEntry("CANalyzer","mcFrequencyModulation_Internal").Log("Note");
    CallFunction(mcFrequencyModulation_Internal,mdFreqency,dmShift);
  }
  public void Test_Frequency_Modulation_External()
  {
    CallFunction(mcFrequencyModulation_External);
  }
  
  public void Test_Pulse_Modulation_Internal(double mdFreqency, double mdWidth)
  {
    CallFunction(mcPulseModulation_Internal,mdFreqency,mdWidth);
  }
  public void Test_Pulse_Modulation_External()
  {
    CallFunction(mcPulseModulation_External);
  }
  /// <summary>
  /// Takes no value: the handle is called with no arguments.
  /// </summary>
  public void Test_Modulation_On()
  {
    CallFunction(mcModulationOn);
  }
  public void Test_Modulation_Off()
  {
    CallFunction (mcModulationOff);
  }
  
}
}
