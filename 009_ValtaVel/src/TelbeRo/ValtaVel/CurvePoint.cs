/*
 * Stores one signed 16-bit input/output pair; ToString adds 32768 to each, so (-32768, 0) prints
 * as (0,32768).
 */
namespace TelbeRo.ValtaVel;

public class CurvePoint
{
    private short output;
    private short input;

    public short Output
    {
        get => output;
        set => output = value;
    }

    public short Input
    {
        get => input;
        set => input = value;
    }

    public override string ToString()
    {
        unchecked
        {
            return $"({(this.Input + 32768).ToString()},{(this.Output + 32768).ToString()})";
        }
    }
}
