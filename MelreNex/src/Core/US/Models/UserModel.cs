/*
 * Holds a driver's identity, licence number, contact details, PIN and last login time, with each
 * value freely settable after construction.
 */
using System;
using MelreNex.Core.US.Models.Interfaces;
using MelreNex.US.BaseModels;
using MelreNex.US.Logbook;
using MelreNex.US.Time;
using MvvmCross.Platform;

namespace MelreNex.Core.US.Models
{
    public class UserModel : BaseAutoIncrementModel, IUserModel
	{
        /// <summary>
        /// Resolves no services, so LastLoginTimeStamp keeps its DateTime default until set.
        /// </summary>
        public UserModel()
        {
            
        }

        /// <summary>
        /// Copies the four identity values and stamps LastLoginTimeStamp with the local time from
        /// the ITimeManager resolved through MvvmCross, so that service must be registered before
        /// this constructor runs.
        /// </summary>
        public UserModel(long driverId, string licenseNo, string lastName, string firstName)
        {
            DriverId = driverId;

            LicenseNo = licenseNo;

            LastName = lastName;

            FirstName = firstName;

            LastLoginTimeStamp = Mvx.Resolve<ITimeManager>().CurrentDateTimeLocal;
        }

        public int DepotId { get; set; }

        public string OrganisationCommonID { get; set; }

        public long DriverId { get; set; }

		public string LicenseNo { get; set; }

        public string LastName { get; set; }

        public string FirstName { get; set; }

        public string Alias { get; set; }

        public string RegistrationNo { get; set; }

        public string EmailAddress { get; set; }

        public string Pin { get; set; }

        public DateTime LastLoginTimeStamp { get; set; }        
	}
}
