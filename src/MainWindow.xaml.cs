using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Ralrotix.Desktop.ViewModels;

namespace Ralrotix.Desktop;

/// <summary>
/// Lists every page beside a content area. A page chosen from the list is created once and kept, so
/// a cart or an order survives switching pages.
/// </summary>
public partial class MainWindow : Window
{
    private readonly Store store = Store.Load(Path.Combine(
        Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Ralrotix", "data.json"));

    private readonly Dictionary<string, UserControl> pages = [];

    public MainWindow()
    {
        InitializeComponent();
        PageList.ItemsSource = typeof(MainWindow).Assembly.GetTypes()
            .Where(t => t.Namespace == "Ralrotix.Desktop.Pages" && t.IsSubclassOf(typeof(UserControl)))
            .Select(t => t.Name[..^"Page".Length])
            .Order()
            .ToList();
        // A page that a view model opens is shown with the object it hands over; clearing the list's
        // selection lets the page it came from be chosen again.
        Navigator.Opened += (name, context) =>
        {
            PageList.SelectedItem = null;
            PageHost.Content = Create(name, context);
        };
        PageList.SelectedItem = "Home";
    }

    private void PageList_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (PageList.SelectedItem is not string name) return;
        if (!pages.TryGetValue(name, out var page))
        {
            // The page's view model is the one named after it that is built with the Store, if any.
            var viewModel = Type.GetType($"Ralrotix.Desktop.ViewModels.{name}ViewModel");
            var context = viewModel?.GetConstructor([typeof(Store)]) is null ? null : Activator.CreateInstance(viewModel, store);
            pages[name] = page = Create(name, context);
        }
        PageHost.Content = page;
    }

    private static UserControl Create(string name, object? context)
    {
        var page = (UserControl)Activator.CreateInstance(Type.GetType($"Ralrotix.Desktop.Pages.{name}Page")!)!;
        page.DataContext = context;
        return page;
    }
}
