// Stand-in for CN Controls' CnInputManager: reads the axes of the joystick being held.
using System.Collections.Generic;

namespace CnControls
{
    public static class CnInputManager
    {
        static readonly List<SimpleJoystick> held = new List<SimpleJoystick>();

        /// <summary>The named axis of a held joystick, -1..1; 0 when no living joystick holds it.</summary>
        public static float GetAxis(string axisName)
        {
            held.RemoveAll(j => j == null);
            foreach (SimpleJoystick j in held)
            {
                if (j.HorizontalAxisName == axisName)
                {
                    return j.horizontal;
                }
                if (j.VerticalAxisName == axisName)
                {
                    return j.vertical;
                }
            }
            return 0f;
        }

        internal static void Hold(SimpleJoystick joystick)
        {
            if (!held.Contains(joystick))
            {
                held.Add(joystick);
            }
        }

        internal static void Let(SimpleJoystick joystick)
        {
            held.Remove(joystick);
        }
    }
}
