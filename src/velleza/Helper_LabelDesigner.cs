using System;
using Avalonia.Media;

using cyrivio;

using AvaCommon;

namespace velleza
{
    /// <summary>
    /// Shared unit constants and app-wide hooks. The millimetre, point and inch values below are
    /// tied together: 96 screen units per inch over 25.4 mm per inch gives about 3.7795 units per
    /// millimetre.
    /// </summary>
    public static class Helper_LabelDesigner
    {
        /// <summary>
        /// typically each label designer app will provide a function for this delegate
        /// variable so that log in details i.e. username/password stored in DFM_db
        /// not typical here for designer.
        /// </summary>
        public static Func<I_InnerPlatform> fnGetInnerPlatform { get; set; }

        /// <summary>
        /// a windowless dialog can call this function, where this windowless dialog has
        /// a Window parameter, zalsafen_dialog.MyDialogPresenter fnDlgSizeSaveAndRestore.
        /// it will call this function after setting the size of the window to a given
        /// key/width/height, thus it should resize it supposedly according to certain
        /// criterai i.e. previously calculated.
        /// after its done supposedly resizing, it will return the modified size back.
        /// the size will then be saved for that key.
        /// next time this key is called for the same screen dimensions, the size will
        /// not only be calculated ancew, but this function is supposed to check for
        /// a saved value for the given screw dimensions and/or window width once this
        /// title first appears.
        /// </summary>
        public static Func<string, MyDialogPresenter, BehaviorDlgPresenterSize> fnDlgSizeSaveAndRestore { get; set; }

        /// <summary>
        /// one milimeter in wpf units within Avalonia
        /// </summary>
        public static double singleMM_in_wpfUnits => singleInch_in_wpfUnits / singleInch_in_mm;

        /// <summary>
        /// label designer app name
        /// </summary>
        public static string AppName => "FenraTia Olabel Studio";

        /// <summary>
        /// app version
        /// </summary>
        public static string AppVersionString => "v1.0";

        /// <summary>
        /// how many points in an inch
        /// </summary>
        public static double singleInch_in_points { get; } = 72;

        /// <summary>
        /// how many milimeters in an inch
        /// </summary>
        public static double singleInch_in_mm { get; } = 25.4;

        /// <summary>
        /// one inch in wpf size units.
        /// </summary>
        public static double singleInch_in_wpfUnits { get; } = 96;
    }
}
