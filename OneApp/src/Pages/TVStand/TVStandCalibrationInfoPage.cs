/*
 * Displays a TVStandCalibrationInfoPageModel by handing it to the ImageTextArchetype base layout,
 * with a fixed true flag.
 */
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.TVStand;

namespace OneApp.Pages.TVStand {
    class TVStandCalibrationInfoPage : ImageTextArchetype {
        public TVStandCalibrationInfoPage(TVStandCalibrationInfoPageModel model) : base(model, true) { }
    }
}
