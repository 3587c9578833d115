// Stand-in for the Unity engine's UnityEngine.Events: not the real engine.
// Persistent listeners are the ones the inspector would join; Instantiate carries them over to the clones.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        private readonly List<KeyValuePair<Object, MethodInfo>> _persistent = new List<KeyValuePair<Object, MethodInfo>>();

        protected void AddPersistent(Delegate call)
        {
            _persistent.Add(new KeyValuePair<Object, MethodInfo>((Object)call.Target, call.Method));
        }

        protected void InvokePersistent()
        {
            _persistent.Where(x => x.Key).ToList()
                .ForEach(x => ((UnityAction)Delegate.CreateDelegate(typeof(UnityAction), x.Key, x.Value))());
        }

        internal UnityEventBase Clone(Dictionary<Object, Object> map)
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType());
            _persistent.ForEach(x => copy._persistent.Add(new KeyValuePair<Object, MethodInfo>((Object)Engine.Remap(x.Key, map), x.Value)));
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        private UnityAction _calls;

        public void AddListener(UnityAction call)
        {
            _calls += call;
        }

        /// <summary>Joins a method as the inspector would</summary>
        public void AddPersistentListener(UnityAction call)
        {
            AddPersistent(call);
        }

        public void Invoke()
        {
            InvokePersistent();
            if (_calls != null) _calls();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        private UnityAction<T0> _calls;

        public void AddListener(UnityAction<T0> call)
        {
            _calls += call;
        }

        public void Invoke(T0 arg0)
        {
            if (_calls != null) _calls(arg0);
        }
    }
}
