using System;

namespace Melrotra.EdcServer.WindowsService.Annotations
{
    /// <summary>
    /// Only entity marked with attribute considered used.
    /// </summary>
    [Flags]
    public enum ImplicitUseKindFlags
    {
        /// <summary>
        /// The default combines access, assignment and fixed-signature instantiation, giving the
        /// value 7.
        /// </summary>
        Default = Access | Assign | InstantiatedWithFixedConstructorSignature,

        /// <summary>
        /// Indicates implicit access.
        /// </summary>
        Access = 1,

        /// <summary>
        /// Indicates implicit assignment.
        /// </summary>
        Assign = 2,

        /// <summary>
        /// Indicates implicit instantiation with a fixed constructor signature.
        /// That means any constructor invocation expression associated with the marked type
        /// is implicitly reachable, not just some specific subset.
        /// </summary>
        InstantiatedWithFixedConstructorSignature = 4,

        /// <summary>
        /// Indicates implicit instantiation without a fixed constructor signature.
        /// </summary>
        InstantiatedNoFixedConstructorSignature = 8,
    }

    /// <summary>
    /// Specify what is considered used implicitly.
    /// </summary>
    [Flags]
    public enum ImplicitUseTargetFlags
    {
        /// <summary>
        /// By default only the marked entity itself is considered used, not its members.
        /// </summary>
        Default = Itself,

        /// <summary>
        /// The entity marked with the attribute itself is considered used.
        /// </summary>
        Itself = 1,

        /// <summary>
        /// Members of the entity marked with the attribute are considered used.
        /// </summary>
        Members = 2,

        /// <summary>
        /// The entity marked with the attribute and all its members are considered used.
        /// </summary>
        WithMembers = Itself | Members,
    }

    /// <summary>
    /// The marked symbol is used implicitly (e.g. through reflection or an event broker), so it is not reported as unused.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class UsedImplicitlyAttribute : Attribute
    {
    }
}
