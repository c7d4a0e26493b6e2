/*
 * Lists the kinds of pensions letter the support code can produce.
 */
namespace Belvovan.UK.BrightPay.Support {

  public enum PensionsLetterType {
    AeEnrolledLetter,
    AeCanEnrolLetter,
    AePostponedLetter,
    AeRateIncreaseLetter,
    RightToOptInOrJoin
  }
}
