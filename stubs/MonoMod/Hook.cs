// Stand-in for MonoMod: only the members this plug-in uses; not the real MonoMod.
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using MonoMod.RuntimeDetour.HookGen;

namespace MonoMod.RuntimeDetour
{
    /// <summary>A detour from one method to another, kept in the hook registry while applied.</summary>
    public class Hook : IDisposable
    {
        public MethodBase Method { get; }
        public Delegate Target { get; }
        public bool IsApplied { get; private set; }

        public Hook(MethodBase from, Delegate to, bool applyByDefault = true)
        {
            Method = from ?? throw new ArgumentNullException(nameof(from));
            Target = to ?? throw new ArgumentNullException(nameof(to));
            if (applyByDefault) Apply();
        }

        public Hook(MethodBase from, MethodInfo to, bool applyByDefault = true)
            : this(from, AsDelegate(to ?? throw new ArgumentNullException(nameof(to))), applyByDefault) { }

        static Delegate AsDelegate(MethodInfo to)
        {
            var types = to.GetParameters().Select(p => p.ParameterType).Concat(new[] { to.ReturnType }).ToArray();
            return Delegate.CreateDelegate(Expression.GetDelegateType(types), to);
        }

        /// <summary>
        /// Applying only records the target in the hook registry, so only calls routed through
        /// HookEndpointManager.Run or Invoke reach it, unlike MonoMod, which patches the method
        /// itself.
        /// </summary>
        public void Apply()
        {
            if (IsApplied) return;
            HookEndpointManager.Add(Method, Target);
            IsApplied = true;
        }

        public void Undo()
        {
            if (!IsApplied) return;
            HookEndpointManager.Remove(Method, Target);
            IsApplied = false;
        }

        public void Dispose() => Undo();
    }
}
