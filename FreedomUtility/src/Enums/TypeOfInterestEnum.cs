/*
 * The interest type of a loan, as the InterestType code stored with it (1 or 2). The loan screen
 * names the same values in Spanish.
 */
namespace Freedom.Utility.Enums;

public enum TypeOfInterestEnum
{
    SimpleInterest = 1,
    CompoundInterest = 2,

    InteresSimple = SimpleInterest,
    InteresCompuesto = CompoundInterest,
}
