using System.Windows;
using System.Windows.Controls;

namespace SSQuote.Model
{
}
