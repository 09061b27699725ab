using System.Collections.Generic;
using System.Linq;
using CommunityToolkit.Mvvm.ComponentModel;

namespace Ralrotix.Desktop.ViewModels;

/// <summary>A product and its quantity on a cart, order, invoice or label list.</summary>
public partial class Line : ObservableObject
{
    public required Product Product { get; init; }

    // Total follows the quantity so a grid updates when it changes.
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(Total))]
    private decimal quantity;

    public decimal Total => Product.Price * Quantity;

    /// <summary>Adds one of the product, raising the quantity of the line that already holds it.</summary>
    public static Line Add(IList<Line> lines, Product product)
    {
        var line = lines.FirstOrDefault(l => l.Product == product);
        if (line is null)
        {
            line = new Line { Product = product };
            lines.Add(line);
        }
        line.Quantity++;
        return line;
    }
}
