/*
 * Builds and submits clock punches and supplies the data the punch flow needs. AddPunch fills a
 * PunchRequestModel with the transaction type, note, transaction ID, up to fifteen labor level
 * detail IDs and an optional location. It then posts the model through the repository and returns
 * the string it gives back. GetPunchLocationAsync decides from user settings whether a location is
 * read and whether a failed read may be ignored, and GetPunchLaborLevelData loads the labor level
 * prompts. Repository API failures surface as UserException.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using OneApp.Interfaces.Repository;
using OneApp.Models;
using OneApp.RestService;
using OneApp.Common;
using OneApp.Interfaces.Platform;
using Xamarin.Essentials;
using Device = Xamarin.Forms.Device;

namespace OneApp.Services
{
    public class PunchService: BaseService
    {
        private readonly IPunchRepository punchRepository;
        public PunchService(IPunchRepository punchRepository)
        {
            this.punchRepository = punchRepository;
        }

        public async Task<string> AddPunch(PunchRequestModel.TransactionTypes transactionType, List<int> punchLLDetailIDs, string notes, Common.PlatformServices.LocationDetails location, string transactionID)
        {
            string transactionDetails = string.Empty;
            try
            {
                PunchRequestModel punchModel = new PunchRequestModel();
                punchModel.TransactionType = transactionType;
                punchModel.EmpNote = notes;
                punchModel.TransactionID = transactionID;

                // LLPrompted is set only when at least one ID is supplied; a null or empty list
                // leaves every LLDetailID field at its default.
                if (punchLLDetailIDs != null && punchLLDetailIDs.Count > 0)
                {
                    punchModel.LLPrompted = true;
                    SetPunchLaborLevels(punchModel, punchLLDetailIDs);
                }

                // Without a location the coordinate fields keep their defaults, so the punch is
                // sent with no position.
                if( location != null)
                {
                    punchModel.Longitude = Convert.ToDecimal(location.Longitude);
                    punchModel.Latitude = Convert.ToDecimal(location.Latitude);
                    punchModel.Accuracy = Convert.ToDecimal(location.Accuracy);
                }

                transactionDetails = await punchRepository.AddPunch(punchModel);
            }
            catch (APIException exception)
            {
                throw new UserException(GetExceptionMessage(exception));
            }

            return transactionDetails;
        }

        private void SetPunchLaborLevels(PunchRequestModel punchModel, List<int> punchLLDetailIDs)
        {
            // The list position maps to the numbered field: [7, 12] sets LLDetailID1 to 7 and
            // LLDetailID2 to 12, and entries past the fifteenth fall to the default case and are
            // dropped.
            for (int i = 0; i < punchLLDetailIDs.Count; i++)
            {
                int selectedLLDetailID = punchLLDetailIDs[i];
                switch (i + 1)
                {
                    case 1:
                        punchModel.LLDetailID1 = selectedLLDetailID;
                        break;
                    case 2:
                        punchModel.LLDetailID2 = selectedLLDetailID;
                        break;
                    case 3:
                        punchModel.LLDetailID3 = selectedLLDetailID;
                        break;
                    case 4:
                        punchModel.LLDetailID4 = selectedLLDetailID;
                        break;
                    case 5:
                        punchModel.LLDetailID5 = selectedLLDetailID;
                        break;
                    case 6:
                        punchModel.LLDetailID6 = selectedLLDetailID;
                        break;
                    case 7:
                        punchModel.LLDetailID7 = selectedLLDetailID;
                        break;
                    case 8:
                        punchModel.LLDetailID8 = selectedLLDetailID;
                        break;
                    case 9:
                        punchModel.LLDetailID9 = selectedLLDetailID;
                        break;
                    case 10:
                        punchModel.LLDetailID10 = selectedLLDetailID;
                        break;
                    case 11:
                        punchModel.LLDetailID11 = selectedLLDetailID;
                        break;
                    case 12:
                        punchModel.LLDetailID12 = selectedLLDetailID;
                        break;
                    case 13:
                        punchModel.LLDetailID13 = selectedLLDetailID;
                        break;
                    case 14:
                        punchModel.LLDetailID14 = selectedLLDetailID;
                        break;
                    case 15:
                        punchModel.LLDetailID15 = selectedLLDetailID;
                        break;
                    default:
                        break;
                }
            }
        }

        public async Task<Common.PlatformServices.LocationDetails> GetPunchLocationAsync(IPlatformServices platformService, UserSettingsResponse userSettings)
        {
            Common.PlatformServices.LocationDetails punchlocation = null;
            try
            {
                // With RequestGeolocation off, no location is read and null is returned.
                if (userSettings.RequestGeolocation)
                {
                    punchlocation = await GetDeviceLocationAsync(platformService);
                }
            }
            catch (UserException) 
            {
                // A failed read is fatal only when PunchWithoutGeolocation is off; otherwise it is
                // logged and null is returned, the same as when no location is requested. Only
                // UserException is handled here; any other exception from the read propagates.
                if( !userSettings.PunchWithoutGeolocation) throw;
                Logger.AddErrorLog(null, null, "Error when retreiving GPS location. Checking if PunchWithoutGeolocation is allowed");
            }
            return punchlocation;
        }

        public async Task<List<PunchLaborLevel>> GetPunchLaborLevelData()
        {
            try
            {
                // Only the PunchLaborLevelData list is returned; the rest of the response is
                // dropped.
                var result =  await punchRepository.GetPunchLaborLevelData();
                return result.PunchLaborLevelData;
            }
            catch (APIException exception)
            {
                throw new UserException(GetExceptionMessage(exception));
            }
        }
    }
}
