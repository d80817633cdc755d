/*
 * Markup extension that takes the string HelperUi.ToYazi returns for its key and, when it is
 * longer than six characters with a space after the first character, turns the first space into a
 * line break.
 */
using System;
using System.Collections.Generic;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Data;
using Avalonia.Input;
using Avalonia.Layout;
using Avalonia.Markup.Xaml;
using Avalonia.Interactivity;
using Avalonia.Media;
using Is3;
using UtilsTorrizo;
using Evletec;


namespace velleza
{
    public class TranslateWrappedExtension : MarkupExtension
    {
        public enTorrizoWriting Key { get; set; }
        public TranslateWrappedExtension(enTorrizoWriting key)
        {
            Key = key;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            var rval = HelperUi.ToYazi(Key);
            // Example: "Save file" has 9 characters and its first space at index 4, so it becomes
            // "Save\nfile"; a string starting with a space is returned unchanged.
            if(rval != null && rval.Length > 6 && rval.IndexOf(' ') > 0) {
                int index = rval.IndexOf(' ');
                if(index > -1) {
                    rval = rval.Remove(index, 1);
                    rval = rval.Insert(index ,"\n");
                }
            }
            return rval;
        }
    }
}
