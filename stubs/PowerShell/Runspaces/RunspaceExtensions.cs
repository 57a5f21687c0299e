// Stand-in for the PowerShell 5.1 runspace members that PowerShellStandard.Library lacks: pipelines and the apartment state.
using System.Runtime.CompilerServices;
using System.Threading;

namespace System.Management.Automation.Runspaces
{
    public static class RunspaceExtensions
    {
        private static readonly ConditionalWeakTable<Runspace, StrongBox<ApartmentState>> ApartmentStates = new ConditionalWeakTable<Runspace, StrongBox<ApartmentState>>();

        extension(Runspace runspace)
        {
            public Pipeline CreatePipeline()
            {
                return new Pipeline(runspace, false);
            }

            public Pipeline CreateNestedPipeline()
            {
                return new Pipeline(runspace, true);
            }

            /// <summary>
            /// Kept with the runspace; the served PowerShell reference cannot pass it on to the runspace's thread.
            /// </summary>
            public ApartmentState ApartmentState
            {
                get => ApartmentStates.GetOrCreateValue(runspace).Value;
                set => ApartmentStates.GetOrCreateValue(runspace).Value = value;
            }
        }
    }
}
