// The forms tool, report tool and export namespaces of the program: CommissionReturns.cs imports
// them, but none of their types is used in the module.
namespace FormsTool
{
	internal class Unused
	{
	}
}

namespace ReportTool
{
	internal class Unused
	{
	}
}

namespace Export
{
	internal class Unused
	{
	}
}
