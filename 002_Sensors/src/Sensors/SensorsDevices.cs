/*
 * String names for the two supported sensor device versions.
 */
namespace Sensors
{
    public class SensorsDevices
    {
        public const string AccelGyroMagV1 = "AccelGyroMagV1";
        public const string PressureV1 = "PressureV1";
    }
}
