using System;

namespace Ralrotix.Desktop.ViewModels;

/// <summary>Lets a view model ask MainWindow to show a page with a given DataContext.</summary>
public static class Navigator
{
    public static event Action<string, object>? Opened;

    public static void Open(string pageName, object context) => Opened?.Invoke(pageName, context);
}
