using Avalonia.Controls;
using Avalonia.Input;

namespace Is3;
