/*
 * Declares the CertifyDateTime parameter type and a manager that loads, saves, counts and clears
 * driver actions.
 */
using MelreNex.Core.US.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelreNex.Core.US.Managers
{
	public enum DriverActionParamType
	{
		CertifyDateTime = 1
	}

	public interface IDriverActionCentreManager
	{
		IList<DriverActionModel> CurrentActions { get; set; }

		int CurrentActionsCount { get; }

		Task ForceUpdateAsync();
		DriverActionModel SaveDriverAction(DriverActionModel action);
		/// <summary>
		/// includeActioned defaults to false when it is omitted.
		/// </summary>
		IList<DriverActionModel> GetDriverActions(string licenseNo, bool includeActioned = false);
		void DeleteAllDriverActionCentreData();
	}
}
