// Stand-in for the program's missing core framework.
using System.Collections.Generic;

namespace Brivelin.CyUtil.IO
{
	/// <summary>
	/// The registers of all file types; a register is created on first use.
	/// </summary>
	public class IORegistry
	{
		private readonly Dictionary<CyFileType, IORegister> registers = new Dictionary<CyFileType, IORegister>();

		public IORegister this[CyFileType fileType]
		{
			get
			{
				IORegister register;
				if (!this.registers.TryGetValue(fileType, out register))
				{
					register = new IORegister();
					this.registers.Add(fileType, register);
				}
				return register;
			}
		}
	}
}
