using System;
using System.IO;
using Ralrotix.Desktop.ViewModels;

namespace Ralrotix.Desktop.Tests;

internal static class TestStore
{
    public static string NewPath() => Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "data.json");

    // Code 400 is also part of code 4001, so an exact scan and the first suggestion differ.
    public static Store Create(string? path = null)
    {
        var store = Store.Load(path ?? NewPath());
        store.Products.Add(new Product("4001", "Bread", 1.50m));
        store.Products.Add(new Product("400", "Milk", 2.00m));
        store.Products.Add(new Product("300", "Butter", 4.00m));
        return store;
    }
}
