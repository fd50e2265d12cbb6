// Stand-in for CN Controls' SensitiveJoystick: behaves as SimpleJoystick here.
namespace CnControls
{
    public class SensitiveJoystick : SimpleJoystick
    {
    }
}
