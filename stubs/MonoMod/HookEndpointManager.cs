// Stand-in for MonoMod: only the members this plug-in uses; not the real MonoMod.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.ExceptionServices;
using MonoMod.Cil;

namespace MonoMod.RuntimeDetour.HookGen
{
    /// <summary>The one hook registry: detours and IL manipulators keyed by the hooked method.</summary>
    public static class HookEndpointManager
    {
        static readonly Dictionary<MethodBase, List<Delegate>> detours = new();
        static readonly Dictionary<MethodBase, List<ILContext.Manipulator>> manipulators = new();
        static readonly Dictionary<Type, Func<Func<object[], object>, Delegate>> origFactories = new();

        /// <summary>
        /// No check is made that the delegate's signature fits the method; MonoMod rejects a
        /// mismatched hook when it is created, while here a mismatch fails only when the hooked
        /// method is called.
        /// </summary>
        public static void Add(MethodBase method, Delegate hookDelegate)
        {
            if (method == null) throw new ArgumentNullException(nameof(method));
            if (hookDelegate == null) return;
            if (!detours.TryGetValue(method, out var list)) detours[method] = list = new List<Delegate>();
            list.Add(hookDelegate);
        }

        public static void Remove(MethodBase method, Delegate hookDelegate)
        {
            if (method == null || hookDelegate == null || !detours.TryGetValue(method, out var list)) return;
            int i = list.LastIndexOf(hookDelegate);
            if (i >= 0) list.RemoveAt(i);
        }

        /// <summary>
        /// The manipulator runs once, at this call, on a new ILContext and is then kept in a list
        /// that nothing here reads again; MonoMod instead keeps it applied as an IL hook on the
        /// method.
        /// </summary>
        public static void Modify(MethodBase method, Delegate callback)
        {
            var manipulator = callback as ILContext.Manipulator ?? (ILContext.Manipulator)Delegate.CreateDelegate(typeof(ILContext.Manipulator), callback.Target, callback.Method);
            if (!manipulators.TryGetValue(method, out var list)) manipulators[method] = list = new List<ILContext.Manipulator>();
            list.Add(manipulator);
            using var context = new ILContext(method);
            manipulator(context);
        }

        /// <summary>
        /// This only drops matching manipulators from the list and neither runs nor reverts
        /// anything, whereas removing an IL hook in MonoMod restores the method's code.
        /// </summary>
        public static void Unmodify(MethodBase method, Delegate callback)
        {
            if (manipulators.TryGetValue(method, out var list))
                list.RemoveAll(m => Equals(m, callback) || (m.Method == callback.Method && Equals(m.Target, callback.Target)));
        }

        /// <summary>The detours on a method, oldest first.</summary>
        public static IReadOnlyList<Delegate> GetHooks(MethodBase method) =>
            detours.TryGetValue(method, out var list) ? list : (IReadOnlyList<Delegate>)Array.Empty<Delegate>();

        /// <summary>
        /// Calls a hooked method: the newest hook runs first, each hook's orig calls the next one,
        /// and the innermost orig is the method's plain body. Arguments include the instance first.
        /// </summary>
        public static object Invoke(MethodBase method, Func<object[], object> body, object[] args)
        {
            if (!detours.TryGetValue(method, out var list) || list.Count == 0) return body(args);
            return Link(list.ToArray(), list.Count - 1, body)(args);
        }

        static Func<object[], object> Link(Delegate[] hooks, int i, Func<object[], object> body)
        {
            if (i < 0) return body;
            Delegate hook = hooks[i];
            var next = Link(hooks, i - 1, body);
            Type origType = hook.GetType().GetMethod("Invoke").GetParameters()[0].ParameterType;
            return args =>
            {
                var all = new object[args.Length + 1];
                all[0] = MakeOrig(origType, next);
                Array.Copy(args, 0, all, 1, args.Length);
                try { return hook.DynamicInvoke(all); }
                catch (TargetInvocationException e) when (e.InnerException != null)
                {
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                    throw;
                }
            };
        }

        /// <summary>Builds a delegate of the hook's orig type that forwards to the next link.</summary>
        static Delegate MakeOrig(Type delegateType, Func<object[], object> next)
        {
            if (!origFactories.TryGetValue(delegateType, out var factory))
            {
                MethodInfo invoke = delegateType.GetMethod("Invoke");
                var parameters = invoke.GetParameters().Select(p => Expression.Parameter(p.ParameterType, p.Name)).ToArray();
                var nextParam = Expression.Parameter(typeof(Func<object[], object>), "next");
                Expression call = Expression.Invoke(nextParam, Expression.NewArrayInit(typeof(object), parameters.Select(p => Expression.Convert(p, typeof(object)))));
                Expression bodyExpr = invoke.ReturnType == typeof(void) ? call : Expression.Convert(call, invoke.ReturnType);
                var inner = Expression.Lambda(delegateType, bodyExpr, parameters);
                factory = Expression.Lambda<Func<Func<object[], object>, Delegate>>(inner, nextParam).Compile();
                origFactories[delegateType] = factory;
            }
            return factory(next);
        }

        // Typed entry points for the stand-in game's hooked members: the plain body runs directly
        // when nothing is hooked.
        internal static void Run(MethodBase m, Action body)
        { if (!detours.ContainsKey(m) || detours[m].Count == 0) body(); else Invoke(m, a => { body(); return null; }, new object[0]); }
        internal static TR Run<TR>(MethodBase m, Func<TR> body)
        { if (!detours.ContainsKey(m) || detours[m].Count == 0) return body(); return (TR)Invoke(m, a => body(), new object[0]); }
        internal static void Run<T1>(MethodBase m, Action<T1> body, T1 a1)
        { if (!detours.ContainsKey(m) || detours[m].Count == 0) body(a1); else Invoke(m, a => { body((T1)a[0]); return null; }, new object[] { a1 }); }
        internal static TR Run<T1, TR>(MethodBase m, Func<T1, TR> body, T1 a1)
        { if (!detours.ContainsKey(m) || detours[m].Count == 0) return body(a1); return (TR)Invoke(m, a => body((T1)a[0]), new object[] { a1 }); }
        internal static void Run<T1, T2>(MethodBase m, Action<T1, T2> body, T1 a1, T2 a2)
        { if (!detours.ContainsKey(m) || detours[m].Count == 0) body(a1, a2); else Invoke(m, a => { body((T1)a[0], (T2)a[1]); return null; }, new object[] { a1, a2 }); }
        internal static TR Run<T1, T2, TR>(MethodBase m, Func<T1, T2, TR> body, T1 a1, T2 a2)
        { if (!detours.ContainsKey(m) || detours[m].Count == 0) return body(a1, a2); return (TR)Invoke(m, a => body((T1)a[0], (T2)a[1]), new object[] { a1, a2 }); }
        internal static void Run<T1, T2, T3>(MethodBase m, Action<T1, T2, T3> body, T1 a1, T2 a2, T3 a3)
        { if (!detours.ContainsKey(m) || detours[m].Count == 0) body(a1, a2, a3); else Invoke(m, a => { body((T1)a[0], (T2)a[1], (T3)a[2]); return null; }, new object[] { a1, a2, a3 }); }
        internal static TR Run<T1, T2, T3, TR>(MethodBase m, Func<T1, T2, T3, TR> body, T1 a1, T2 a2, T3 a3)
        { if (!detours.ContainsKey(m) || detours[m].Count == 0) return body(a1, a2, a3); return (TR)Invoke(m, a => body((T1)a[0], (T2)a[1], (T3)a[2]), new object[] { a1, a2, a3 }); }
        internal static void Run<T1, T2, T3, T4>(MethodBase m, Action<T1, T2, T3, T4> body, T1 a1, T2 a2, T3 a3, T4 a4)
        { if (!detours.ContainsKey(m) || detours[m].Count == 0) body(a1, a2, a3, a4); else Invoke(m, a => { body((T1)a[0], (T2)a[1], (T3)a[2], (T4)a[3]); return null; }, new object[] { a1, a2, a3, a4 }); }
        internal static TR Run<T1, T2, T3, T4, TR>(MethodBase m, Func<T1, T2, T3, T4, TR> body, T1 a1, T2 a2, T3 a3, T4 a4)
        { if (!detours.ContainsKey(m) || detours[m].Count == 0) return body(a1, a2, a3, a4); return (TR)Invoke(m, a => body((T1)a[0], (T2)a[1], (T3)a[2], (T4)a[3]), new object[] { a1, a2, a3, a4 }); }
        internal static void Run<T1, T2, T3, T4, T5>(MethodBase m, Action<T1, T2, T3, T4, T5> body, T1 a1, T2 a2, T3 a3, T4 a4, T5 a5)
        { if (!detours.ContainsKey(m) || detours[m].Count == 0) body(a1, a2, a3, a4, a5); else Invoke(m, a => { body((T1)a[0], (T2)a[1], (T3)a[2], (T4)a[3], (T5)a[4]); return null; }, new object[] { a1, a2, a3, a4, a5 }); }
        internal static TR Run<T1, T2, T3, T4, T5, TR>(MethodBase m, Func<T1, T2, T3, T4, T5, TR> body, T1 a1, T2 a2, T3 a3, T4 a4, T5 a5)
        { if (!detours.ContainsKey(m) || detours[m].Count == 0) return body(a1, a2, a3, a4, a5); return (TR)Invoke(m, a => body((T1)a[0], (T2)a[1], (T3)a[2], (T4)a[3], (T5)a[4]), new object[] { a1, a2, a3, a4, a5 }); }
        internal static void Run<T1, T2, T3, T4, T5, T6>(MethodBase m, Action<T1, T2, T3, T4, T5, T6> body, T1 a1, T2 a2, T3 a3, T4 a4, T5 a5, T6 a6)
        { if (!detours.ContainsKey(m) || detours[m].Count == 0) body(a1, a2, a3, a4, a5, a6); else Invoke(m, a => { body((T1)a[0], (T2)a[1], (T3)a[2], (T4)a[3], (T5)a[4], (T6)a[5]); return null; }, new object[] { a1, a2, a3, a4, a5, a6 }); }
        internal static TR Run<T1, T2, T3, T4, T5, T6, TR>(MethodBase m, Func<T1, T2, T3, T4, T5, T6, TR> body, T1 a1, T2 a2, T3 a3, T4 a4, T5 a5, T6 a6)
        { if (!detours.ContainsKey(m) || detours[m].Count == 0) return body(a1, a2, a3, a4, a5, a6); return (TR)Invoke(m, a => body((T1)a[0], (T2)a[1], (T3)a[2], (T4)a[3], (T5)a[4], (T6)a[5]), new object[] { a1, a2, a3, a4, a5, a6 }); }
        internal static void Run<T1, T2, T3, T4, T5, T6, T7>(MethodBase m, Action<T1, T2, T3, T4, T5, T6, T7> body, T1 a1, T2 a2, T3 a3, T4 a4, T5 a5, T6 a6, T7 a7)
        { if (!detours.ContainsKey(m) || detours[m].Count == 0) body(a1, a2, a3, a4, a5, a6, a7); else Invoke(m, a => { body((T1)a[0], (T2)a[1], (T3)a[2], (T4)a[3], (T5)a[4], (T6)a[5], (T7)a[6]); return null; }, new object[] { a1, a2, a3, a4, a5, a6, a7 }); }
        internal static TR Run<T1, T2, T3, T4, T5, T6, T7, TR>(MethodBase m, Func<T1, T2, T3, T4, T5, T6, T7, TR> body, T1 a1, T2 a2, T3 a3, T4 a4, T5 a5, T6 a6, T7 a7)
        { if (!detours.ContainsKey(m) || detours[m].Count == 0) return body(a1, a2, a3, a4, a5, a6, a7); return (TR)Invoke(m, a => body((T1)a[0], (T2)a[1], (T3)a[2], (T4)a[3], (T5)a[4], (T6)a[5], (T7)a[6]), new object[] { a1, a2, a3, a4, a5, a6, a7 }); }
        internal static void Run<T1, T2, T3, T4, T5, T6, T7, T8>(MethodBase m, Action<T1, T2, T3, T4, T5, T6, T7, T8> body, T1 a1, T2 a2, T3 a3, T4 a4, T5 a5, T6 a6, T7 a7, T8 a8)
        { if (!detours.ContainsKey(m) || detours[m].Count == 0) body(a1, a2, a3, a4, a5, a6, a7, a8); else Invoke(m, a => { body((T1)a[0], (T2)a[1], (T3)a[2], (T4)a[3], (T5)a[4], (T6)a[5], (T7)a[6], (T8)a[7]); return null; }, new object[] { a1, a2, a3, a4, a5, a6, a7, a8 }); }
        internal static TR Run<T1, T2, T3, T4, T5, T6, T7, T8, TR>(MethodBase m, Func<T1, T2, T3, T4, T5, T6, T7, T8, TR> body, T1 a1, T2 a2, T3 a3, T4 a4, T5 a5, T6 a6, T7 a7, T8 a8)
        { if (!detours.ContainsKey(m) || detours[m].Count == 0) return body(a1, a2, a3, a4, a5, a6, a7, a8); return (TR)Invoke(m, a => body((T1)a[0], (T2)a[1], (T3)a[2], (T4)a[3], (T5)a[4], (T6)a[5], (T7)a[6], (T8)a[7]), new object[] { a1, a2, a3, a4, a5, a6, a7, a8 }); }
    }
}
