/*
 * Specialises DeviceProperty for NLightProperties kinds, forwarding kind, status and name
 * unchanged to the base constructor.
 */
namespace CytaDor.Devices.DeviceProperties
{
    public class NLightProperty : DeviceProperty
    {
        public NLightProperty(NLightProperties type, DevicePropertyStatus status, string name)
            : base(type, status, name)
        {
        }
    }
}
