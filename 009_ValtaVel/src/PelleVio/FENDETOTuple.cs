namespace PelleVio
{
    public class FENDETOTuple<A, B>
    {
        public A Element1;

        public B Element2;

        public FENDETOTuple(A element1, B element2)
        {
            Element1 = element1;
            Element2 = element2;
        }
    }
}
