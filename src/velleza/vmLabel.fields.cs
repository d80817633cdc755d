/*
 * Backing fields for the notifying properties in the other part of vmLabel. _kagyz and
 * _srvc_leaf_contents are created by their getters when null.
 */
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Media;
using cyrivio.Helpers;
using Is3;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Security.Cryptography;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using UtilsTorrizo;
using UtilsTorrizo.Json;
using UtilsTorrizo.Misc;
using UtilsTorrizo.Serialization;

namespace velleza;

public partial class vmLabel {
      #region properties ------------------------- get set: ------------------------

      int _KimlikFileVersion;
      vmPaper _kagyz;
      /// <summary>
      /// Toolbar cache; only its getter assigns it, when it is null, and later reads reuse it.
      /// </summary>
      ObservableCollection<Visual_Content._ContentCommon_Base> _lstPotentialContentSingle;
      List<LabelRowData> _lstFields;
      Dictionary<string, string> _arbitrary_props;
      Dictionary<string, string> _custom_props;
      vmSingleContent _seciliTekIcerik;
      private ObservableCollection<vmSingleContent> _srvc_leaf_contents;

      #endregion properties Always FullProp ------- get set: =======================
}
