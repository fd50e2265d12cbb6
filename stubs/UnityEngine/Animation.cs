// Stand-in for Unity's legacy Animation component: states by clip name, created on first use; nothing is played.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animation : Behaviour
    {
        Dictionary<string, AnimationState> states;

        public AnimationClip clip { get; set; }

        public AnimationState this[string name]
        {
            get
            {
                if (states == null)
                {
                    states = new Dictionary<string, AnimationState>();
                }
                AnimationState state;
                if (!states.TryGetValue(name, out state))
                {
                    states[name] = state = new AnimationState { name = name };
                }
                return state;
            }
        }

        public bool Play()
        {
            return clip != null;
        }
    }

    public class AnimationState
    {
        public string name { get; set; }
        public float speed { get; set; } = 1;
    }
}
