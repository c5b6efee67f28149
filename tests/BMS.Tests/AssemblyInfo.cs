using System;
using System.Reflection;
using Xunit;
using Xunit.Sdk;

// The host keeps its state in statics (loaded plugins, Global): tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: BMS.Tests.FinalizeAfterTest]

namespace BMS.Tests
{
    /// <summary>
    /// Each test leaves closed forms behind; their fonts are finalized here, while no window is at work,
    /// rather than on the finalizer thread during the next test (libgdiplus fonts are not thread-safe).
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class)]
    public class FinalizeAfterTestAttribute : BeforeAfterTestAttribute
    {
        public override void After(MethodInfo methodUnderTest)
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
    }
}
