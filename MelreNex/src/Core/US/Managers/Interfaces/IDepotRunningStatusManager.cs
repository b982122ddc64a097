/*
 * Declares starting depot running-status updates and a single async update that returns a bool.
 */
using System.Threading.Tasks;

namespace MelreNex.Core.US.Managers.Interfaces
{
	public interface IDepotRunningStatusManager
	{
		void StartUpdatingDepot();
		
		Task<bool> UpdateDepotRunningStatusAsync();
	}
}
