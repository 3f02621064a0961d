/*
 * Contract for objects moved in place by a matrix, a translation or a rotation, with Reset.
 */
using GarviZo;
using GarviZo.Unit;
using PririRen;
using ValtaVel;

namespace ObveRex
{
  public interface ITransformable
  {
    void Transform(BasicMatrix xform);

    void Translate(BasicVector vector);

    void Rotate(BasicPoint rotationCenter, BasicVector rotateOn, Degree angle);

    void Reset();
  }
}
