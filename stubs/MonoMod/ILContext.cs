// Stand-in for MonoMod: only the members this plug-in uses; not the real MonoMod.
using System;
using System.Linq;
using System.Reflection;
using Mono.Cecil;
using Mono.Cecil.Cil;
using Mono.Collections.Generic;

namespace MonoMod.Cil
{
    /// <summary>An IL edit over a method's instruction list, read with Mono.Cecil. The edited IL is not run.</summary>
    public class ILContext : IDisposable
    {
        public delegate void Manipulator(ILContext il);

        public MethodDefinition Method { get; }
        public Mono.Cecil.Cil.MethodBody Body => Method.Body;
        public ILProcessor IL { get; }
        public Collection<Instruction> Instrs => Body.Instructions;
        public ModuleDefinition Module => Method.Module;

        public ILContext(MethodDefinition method)
        {
            Method = method;
            IL = method.Body.GetILProcessor();
        }

        public ILContext(MethodBase method) : this(Read(method)) { }

        static MethodDefinition Read(MethodBase method)
        {
            var module = ModuleDefinition.ReadModule(method.Module.Assembly.Location);
            return (MethodDefinition)module.LookupToken(method.MetadataToken);
        }

        public ILLabel DefineLabel() => new ILLabel(this);

        public ILLabel DefineLabel(Instruction target) => new ILLabel(this) { Target = target };

        public void Dispose() { }
    }

    public class ILLabel
    {
        public ILContext Context { get; }
        public Instruction Target { get; set; }
        internal ILLabel(ILContext context) { Context = context; }
    }

    public enum MoveType { Before, AfterLabel, After }

    /// <summary>A position in an <see cref="ILContext"/>'s instruction list.</summary>
    public class ILCursor
    {
        public ILContext Context { get; }
        public int Index { get; set; }

        public ILCursor(ILContext context) { Context = context; }

        public Collection<Instruction> Instrs => Context.Instrs;
        public Instruction Next => Index < Instrs.Count ? Instrs[Index] : null;
        public Instruction Prev => Index > 0 && Index <= Instrs.Count ? Instrs[Index - 1] : null;

        public bool TryGotoNext(params Func<Instruction, bool>[] predicates) => TryGotoNext(MoveType.Before, predicates);

        public bool TryGotoNext(MoveType moveType, params Func<Instruction, bool>[] predicates)
        {
            // The search starts at the cursor's own index. So calling this again after a Before
            // match finds the same instruction again. MonoMod's cursor instead skips past the
            // instruction it last went to.
            for (int i = Index; i + predicates.Length <= Instrs.Count; i++)
            {
                if (predicates.Select((p, k) => p(Instrs[i + k])).All(b => b))
                {
                    // AfterLabel is treated exactly like Before here. MonoMod also moves labels
                    // that target the found instruction onto the code emitted at that spot.
                    Index = moveType == MoveType.After ? i + predicates.Length : i;
                    return true;
                }
            }
            return false;
        }

        public ILLabel DefineLabel() => Context.DefineLabel();

        public ILCursor MarkLabel(ILLabel label)
        {
            label.Target = Next;
            return this;
        }

        public ILCursor Remove()
        {
            // Only the instruction is removed. Any ILLabel whose Target was this instruction still
            // points at it. MonoMod's Remove moves such incoming labels on to the instruction that
            // follows.
            Instrs.RemoveAt(Index);
            return this;
        }

        ILCursor Insert(Instruction instruction)
        {
            Instrs.Insert(Index, instruction);
            Index++;
            return this;
        }

        static Instruction Make(OpCode opcode, object operand)
        {
            var instruction = Instruction.Create(OpCodes.Nop);
            instruction.OpCode = opcode;
            instruction.Operand = operand;
            return instruction;
        }

        public ILCursor Emit(OpCode opcode) => Insert(Instruction.Create(opcode));
        public ILCursor Emit(OpCode opcode, int value) => Insert(Make(opcode, value));
        public ILCursor Emit(OpCode opcode, float value) => Insert(Make(opcode, value));
        public ILCursor Emit(OpCode opcode, string value) => Insert(Make(opcode, value));
        public ILCursor Emit(OpCode opcode, ILLabel label) => Insert(Make(opcode, label));
        public ILCursor Emit(OpCode opcode, object operand) => Insert(Make(opcode, operand));
        public ILCursor Emit(OpCode opcode, MethodBase method) => Insert(Make(opcode, Context.Module.ImportReference(method)));
        public ILCursor Emit(OpCode opcode, FieldInfo field) => Insert(Make(opcode, Context.Module.ImportReference(field)));

        /// <summary>Emits a reference to the member of T named <paramref name="memberName"/>.</summary>
        public ILCursor Emit<T>(OpCode opcode, string memberName)
        {
            const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
            FieldInfo field = typeof(T).GetField(memberName, all);
            if (field != null) return Emit(opcode, field);
            MethodInfo method = typeof(T).GetMethod(memberName, all) ?? throw new MissingMemberException(typeof(T).FullName, memberName);
            return Emit(opcode, (MethodBase)method);
        }

        /// <summary>Emits a call to the delegate's method (the delegate's target is not kept: the IL is not run).</summary>
        public ILCursor EmitDelegate<T>(T cb) where T : Delegate => Emit(OpCodes.Call, (MethodBase)cb.Method);
    }

    /// <summary>The Match helpers: each tells whether an instruction is the one named.</summary>
    public static class ILPatternMatchingExt
    {
        static bool Is(MemberReference member, Type type, string name) =>
            member != null && member.Name == name && member.DeclaringType != null &&
            member.DeclaringType.FullName.Replace('/', '+') == type.FullName;

        public static bool Match(this Instruction instr, OpCode opcode) => instr.OpCode == opcode;
        public static bool MatchDup(this Instruction instr) => instr.OpCode == OpCodes.Dup;
        public static bool MatchLdnull(this Instruction instr) => instr.OpCode == OpCodes.Ldnull;
        public static bool MatchLdelemRef(this Instruction instr) => instr.OpCode == OpCodes.Ldelem_Ref;

        public static bool MatchLdarg(this Instruction instr, int index)
        {
            if (instr.OpCode == OpCodes.Ldarg_0) return index == 0;
            if (instr.OpCode == OpCodes.Ldarg_1) return index == 1;
            if (instr.OpCode == OpCodes.Ldarg_2) return index == 2;
            if (instr.OpCode == OpCodes.Ldarg_3) return index == 3;
            if (instr.OpCode == OpCodes.Ldarg || instr.OpCode == OpCodes.Ldarg_S)
                return instr.Operand is ParameterDefinition p ? p.Sequence == index : Equals(instr.Operand, index);
            return false;
        }

        public static bool MatchLdloc(this Instruction instr, int index)
        {
            if (instr.OpCode == OpCodes.Ldloc_0) return index == 0;
            if (instr.OpCode == OpCodes.Ldloc_1) return index == 1;
            if (instr.OpCode == OpCodes.Ldloc_2) return index == 2;
            if (instr.OpCode == OpCodes.Ldloc_3) return index == 3;
            if (instr.OpCode == OpCodes.Ldloc || instr.OpCode == OpCodes.Ldloc_S)
                return instr.Operand is VariableDefinition v ? v.Index == index : Equals(instr.Operand, index);
            return false;
        }

        public static bool MatchStloc(this Instruction instr, int index)
        {
            if (instr.OpCode == OpCodes.Stloc_0) return index == 0;
            if (instr.OpCode == OpCodes.Stloc_1) return index == 1;
            if (instr.OpCode == OpCodes.Stloc_2) return index == 2;
            if (instr.OpCode == OpCodes.Stloc_3) return index == 3;
            if (instr.OpCode == OpCodes.Stloc || instr.OpCode == OpCodes.Stloc_S)
                return instr.Operand is VariableDefinition v ? v.Index == index : Equals(instr.Operand, index);
            return false;
        }

        public static bool MatchLdcI4(this Instruction instr, int value)
        {
            if (instr.OpCode == OpCodes.Ldc_I4_M1) return value == -1;
            if (instr.OpCode.Code >= Code.Ldc_I4_0 && instr.OpCode.Code <= Code.Ldc_I4_8) return value == instr.OpCode.Code - Code.Ldc_I4_0;
            if (instr.OpCode == OpCodes.Ldc_I4) return instr.Operand is int i && i == value;
            if (instr.OpCode == OpCodes.Ldc_I4_S) return instr.Operand is sbyte s && s == value;
            return false;
        }

        public static bool MatchLdcR4(this Instruction instr, float value) =>
            instr.OpCode == OpCodes.Ldc_R4 && instr.Operand is float f && f == value;

        public static bool MatchLdstr(this Instruction instr, string value) =>
            instr.OpCode == OpCodes.Ldstr && instr.Operand as string == value;

        public static bool MatchBrfalse(this Instruction instr, out ILLabel label)
        {
            // Branches read by this stub keep Cecil Instruction operands, so label comes out null
            // for them. MonoMod turns branch targets into ILLabels and hands back the label.
            // Unlike MonoMod, label is also filled in when the opcode is not brfalse.
            label = instr.Operand as ILLabel;
            return instr.OpCode == OpCodes.Brfalse || instr.OpCode == OpCodes.Brfalse_S;
        }

        public static bool MatchLdfld<T>(this Instruction instr, string name) =>
            instr.OpCode == OpCodes.Ldfld && Is(instr.Operand as FieldReference, typeof(T), name);
        public static bool MatchLdflda<T>(this Instruction instr, string name) =>
            instr.OpCode == OpCodes.Ldflda && Is(instr.Operand as FieldReference, typeof(T), name);
        public static bool MatchStfld<T>(this Instruction instr, string name) =>
            instr.OpCode == OpCodes.Stfld && Is(instr.Operand as FieldReference, typeof(T), name);
        public static bool MatchLdsfld<T>(this Instruction instr, string name) =>
            instr.OpCode == OpCodes.Ldsfld && Is(instr.Operand as FieldReference, typeof(T), name);
        public static bool MatchCall<T>(this Instruction instr, string name) =>
            instr.OpCode == OpCodes.Call && Is(instr.Operand as MethodReference, typeof(T), name);
        public static bool MatchCallvirt<T>(this Instruction instr, string name) =>
            instr.OpCode == OpCodes.Callvirt && Is(instr.Operand as MethodReference, typeof(T), name);

        public static bool MatchCall(this Instruction instr, string typeFullName, string name) =>
            instr.OpCode == OpCodes.Call && instr.Operand is MethodReference m && m.Name == name &&
            m.DeclaringType.FullName.Replace('/', '+') == typeFullName;
    }
}
