// Stand-in for Unity's Animator: a table of states (RuntimeAnimatorController) chosen by the "Int" parameter,
// advanced once per frame through Engine.FrameHooks. No bones, no blending.
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public struct AnimatorStateDef
    {
        public readonly string name;
        public readonly int intValue;
        public readonly float length;
        public readonly bool loop;

        public AnimatorStateDef(string name, int intValue, float length, bool loop)
        {
            this.name = name;
            this.intValue = intValue;
            this.length = length;
            this.loop = loop;
        }
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimatorStateDef[] states;

        public RuntimeAnimatorController(string name, params AnimatorStateDef[] states)
        {
            this.name = name;
            this.states = states;
        }
    }

    public struct AnimatorStateInfo
    {
        string name;

        internal AnimatorStateInfo(string name, float normalizedTime)
        {
            this.name = name;
            this.normalizedTime = normalizedTime;
        }

        public float normalizedTime { get; }

        public bool IsName(string name)
        {
            return this.name != null && (name == this.name || name == "Base Layer." + this.name);
        }
    }

    public class Animator : Behaviour
    {
        // Parameters live outside the component so an Instantiate copy never shares them (bools and triggers as 0/1).
        static readonly ConditionalWeakTable<Animator, Dictionary<string, float>> parameters = new ConditionalWeakTable<Animator, Dictionary<string, float>>();

        static Animator()
        {
            Engine.FrameHooks += StepAll;
        }

        RuntimeAnimatorController controller;
        int current = -1;
        float timeInState;

        public float speed { get; set; } = 1;

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get { return controller; }
            set
            {
                controller = value;
                current = -1;
            }
        }

        Dictionary<string, float> Params
        {
            get { return parameters.GetValue(this, a => new Dictionary<string, float>()); }
        }

        float Get(string name)
        {
            float v;
            return Params.TryGetValue(name, out v) ? v : 0;
        }

        /// <summary>
        /// Any name is stored, where Unity warns about a parameter the controller does not declare;
        /// a trigger also stays at 1 because nothing here clears it, whereas Unity resets it when a
        /// transition consumes it.
        /// </summary>
        public void SetInteger(string name, int value) { Params[name] = value; }
        public int GetInteger(string name) { return (int)Get(name); }
        public void SetFloat(string name, float value) { Params[name] = value; }
        public float GetFloat(string name) { return Get(name); }
        public void SetBool(string name, bool value) { Params[name] = value ? 1 : 0; }
        public bool GetBool(string name) { return Get(name) != 0; }
        public void SetTrigger(string name) { Params[name] = 1; }

        /// <summary>
        /// layerIndex is ignored here: every animator has just the one list of states.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            if (!Select(false))
            {
                return default(AnimatorStateInfo);
            }
            var s = controller.states[current];
            return new AnimatorStateInfo(s.name, s.length > 0 ? timeInState / s.length : 1);
        }

        // Picks the first state; with `advance`, moves to the state the "Int" parameter selects when the current one may
        // give way. False without states.
        bool Select(bool advance)
        {
            if (controller == null || controller.states == null || controller.states.Length == 0)
            {
                return false;
            }
            int wanted = System.Array.FindIndex(controller.states, s => s.intValue == GetInteger("Int"));
            if (current < 0)
            {
                current = wanted >= 0 ? wanted : 0;
                timeInState = 0;
            }
            else if (advance && wanted >= 0 && wanted != current)
            {
                var s = controller.states[current];
                // A non-looping state gives way only once its length has run out, so a state of
                // length 2 with the wanted value changed after 0.5 s keeps playing for 1.5 s more.
                if (s.loop || s.length <= 0 || timeInState >= s.length)
                {
                    current = wanted;
                    timeInState = 0;
                }
            }
            return true;
        }

        static void StepAll()
        {
            foreach (var go in Engine.SceneObjects.ToList())
            {
                if (go != null && go.activeInHierarchy)
                {
                    foreach (var animator in go.GetComponents<Animator>())
                    {
                        if (animator.enabled && animator.Select(true))
                        {
                            animator.timeInState += Time.deltaTime * animator.speed;
                        }
                    }
                }
            }
        }
    }
}
