/*
 * National Insurance category letters; the extension range checks depend on this declaration
 * order.
 */
namespace Belvovan.UK.Workings {
    public enum NationalInsuranceTable {
        A, B, C, D,
        E, F, G, H,
        I, J, K, L, M,
        N, Q, P, R,
        S, T, V, W,
        X, Y, Z,
    }
}
