/*
 * Payment period kind, held in the nullable PlatnosciKnt.PlatnoscKntTyp.
 */
namespace Common.Enums
{
    public enum PlatnoscKntTyp
    {
        Miesieczna,
        Roczna
    }
}
