using System;

namespace Lanvania.Common.Network
{
    /// <summary>
    /// Used to indicate the specified request type should be sent in the background,
    /// and not blocking Unity from running.
    /// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
	public class BackgroundRequestAttribute : Attribute
	{
	}
}
