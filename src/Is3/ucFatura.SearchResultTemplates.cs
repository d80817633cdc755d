/*
 * Builds the item templates for autocomplete search results. Both templates ignore their arguments
 * and create the same SearchResultTextBlock, so the item reaches it only as its DataContext. The
 * block's text comes from the item's Text property, its search text follows the nearest enclosing
 * AutoCompleteBox, and its font size follows a shared settings instance.
 */
using Avalonia.Controls;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Evletec;
using Is3.Islemler;

namespace Is3
{
    public partial class ucFatura : BaseUserControl
    {
        private const string SearchResultTextPath = "Text";

        /// <summary>
        /// The data and namescope arguments are discarded, so the result does not depend on which
        /// item is being templated.
        /// </summary>
        private static readonly FuncDataTemplate<object> SearchResultTemplate1 =
            new FuncDataTemplate<object>((_, _) => CreateSearchResultTextBlock());

        private static readonly FuncDataTemplate<object> SearchResultTemplate2 =
            new FuncDataTemplate<object>((_, _) => CreateSearchResultTextBlock());

        private static Control CreateSearchResultTextBlock()
        {
            var textBlock = new SearchResultTextBlock();

            textBlock.Bind(SearchResultTextBlock.ActualTextProperty,
                new Binding(SearchResultTextPath) { Mode = BindingMode.OneWay });

            // FindAncestor walks up from the text block, so this binding only resolves once the
            // block sits inside an AutoCompleteBox.
            textBlock.Bind(SearchResultTextBlock.SearchTextProperty,
                new Binding(nameof(AutoCompleteBox.SearchText))
                {
                    RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor)
                    {
                        AncestorType = typeof(AutoCompleteBox)
                    },
                    Mode = BindingMode.OneWay
                });

            textBlock.Bind(TextBlock.FontSizeProperty,
                new Binding(nameof(OrtElzNonStatic.FontSize_NormalText))
                {
                    Source = OrtElzNonStatic.Instance,
                    Mode = BindingMode.OneWay
                });

            return textBlock;
        }
    }
}

namespace Evletec
{
    public partial class SearchResultTextBlock : Avalonia.Controls.TextBlock
    {
        public SearchResultTextBlock()
        {
            // Gives the block a font size from construction, before any FontSize binding applies.
            this.FontSize = OrtElzNonStatic.Instance.FontSize_NormalText;
        }
    }
}
