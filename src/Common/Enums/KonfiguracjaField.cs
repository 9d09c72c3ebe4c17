namespace Common.Enums
{
    public enum KonfiguracjaField
    {
        /// <summary>
        /// Koszt poprawienia jednego dokumentu (w groszach)
        /// </summary>
        RentownoscKosztPoprawiania,
        /// <summary>
        /// Koszt zeskanowania jednego dokumentu (w groszach)
        /// </summary>
        RentownoscKosztSkanowania,
        /// <summary>
        /// Czas RCP liczony z miesiąca czynności, nie z miesiąca następnego
        /// </summary>
        RentownoscWgMiesCzynnosci
    }
}
