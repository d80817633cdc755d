using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace Is3
{
    public class ucRprTekPar_SonDurum : UserControl
    {
        public ucRprTekPar_SonDurum()
        {
            this.InitializeComponent();
        }

        [System.CodeDom.Compiler.GeneratedCode("Avalonia.Generators.NameGenerator.InitializeComponentCodeGenerator", "11.3.12.0")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public void InitializeComponent(bool loadXaml = true)
        {
            if (loadXaml)
            {
                AvaloniaXamlLoader.Load(this);
            }
        }
    }
}
