/*
 * Sums up the lock states of a group of GestureModel items as counts and turns that summary into a
 * localized label. CreateNavigationInfoModel builds the model that
 * GetAmountOfLocksStatesAsFriendlyText reads, and AreAllDisabled repeats the same counting for a
 * yes/no answer.
 */
using System;
using System.Collections.Generic;
using OneApp.Core.Extensions;
using OneApp.Core.Models.Product.Gesture;
using OneApp.Strings;

namespace OneApp.SharedPortableAudio.Utilities
{
    public static class GestureLockAnalyzer
    {
        public static GestureCustomisationNavigationModel CreateNavigationInfoModel(List<GestureModel> groupOfGesturesModels)
        {
            int enabledGes = 0;
            int disabledGes = 0;
            GestureCustomisationNavigationModel navigationInfoModel = new GestureCustomisationNavigationModel();
            // A null list throws here. Gestures whose LockStatus is Disabled or HiddenAndDisabled
            // go into enabledGes, and every other status goes into disabledGes.
            foreach (GestureModel ges in groupOfGesturesModels)
            {
                if (ges.LockStatus == GesturesControlLockStatus.Disabled ||
                    ges.LockStatus == GesturesControlLockStatus.HiddenAndDisabled)
                {
                    enabledGes++;
                }
                else
                {
                    disabledGes++;
                }
            }

            // Ties favour the first counter. Counts of 3 and 2 give AreMostEnabled true, Count 3,
            // MaxCount 5 and AreAllTheSame false; an empty list gives true, 0, 0 and true.
            navigationInfoModel.AreMostEnabled = enabledGes >= disabledGes;
            navigationInfoModel.Count = enabledGes >= disabledGes ? enabledGes : disabledGes;
            navigationInfoModel.MaxCount = enabledGes + disabledGes;
            navigationInfoModel.AreAllTheSame = enabledGes == navigationInfoModel.MaxCount || disabledGes == navigationInfoModel.MaxCount;

            return navigationInfoModel;
        }

        /// <summary>
        /// Returns true when no gesture has Disabled or HiddenAndDisabled status, which includes an
        /// empty list, and false for a null list.
        /// </summary>
        public static bool AreAllDisabled(List<GestureModel> groupOfGesturesModels)
        {
            if (groupOfGesturesModels != null)
            {
                int enabledGes = 0;
                int disabledGes = 0;
                foreach (GestureModel ges in groupOfGesturesModels)
                {
                    if (ges.LockStatus == GesturesControlLockStatus.Disabled ||
                        ges.LockStatus == GesturesControlLockStatus.HiddenAndDisabled)
                    {
                        enabledGes++;
                    }
                    else
                    {
                        disabledGes++;
                    }
                }

                return enabledGes == 0;
            }

            return false;
        }

        /// <summary>
        /// A uniform group gets the all-enabled or all-disabled text, chosen by AreMostEnabled. A
        /// mixed group passes Count to SafeFormat on the matching XXX resource, and a null model
        /// gives an empty string.
        /// </summary>
        public static string GetAmountOfLocksStatesAsFriendlyText(GestureCustomisationNavigationModel navigationInfoModel)
        {
            if (navigationInfoModel != null)
            {
                if (navigationInfoModel.AreAllTheSame)
                {
                    if (navigationInfoModel.AreMostEnabled)
                    {
                        return FeatureResources.GeneralAllEnabled;
                    }
                    else
                    {
                        return FeatureResources.GeneralAllDisabled;
                    }
                }
                else
                {
                    if (navigationInfoModel.AreMostEnabled)
                    {
                        return FeatureResources.GeneralXXXEnabled.SafeFormat(navigationInfoModel.Count);
                    }
                    else
                    {
                        return FeatureResources.GeneralXXXDisabled.SafeFormat(navigationInfoModel.Count);
                    }
                }
            }

            return string.Empty;
        }
    }
}
