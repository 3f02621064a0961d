/*
 * Contract for an object exposing a readable and writable status string.
 */
using System.Windows.Forms;
using GarviZo.Unit;
using System.Security.Permissions;

namespace RenveNex
{
    public interface IStatusHandler
    {
        string Status { get; set; }
    }
}
