/*
 * A singleton with a private constructor. It fixes toolbar buttons at 40 by 40, and since
 * IsEnterpriseDocker is false, custom fonts are off and cloud storage is on.
 */
namespace velleza;

class LabelCommon {
   public int tool_button_width {
      get => 40;
   }

   public int tool_button_height {
      get => 40;
   }

   public static LabelCommon Instance { get; private set; } = new LabelCommon();

   public static bool IsEnterpriseDocker { get; } = false;
   public static bool SupportsCustomFonts => IsEnterpriseDocker;
   public static bool SupportsCloudStorage => !IsEnterpriseDocker;

   private LabelCommon() {
   }
}
