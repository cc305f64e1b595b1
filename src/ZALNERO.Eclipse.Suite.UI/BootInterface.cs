/*
 * Interface whose implementers expose a single ModuleBooted EventHandler event.
 */
using System;

namespace ZALNERO.Eclipse.Suite.UI
{
	public interface BootInterface
	{
		event EventHandler ModuleBooted;
	}
}
