namespace Belvovan.IE.Payroll._2014 {
    /// <summary>
    /// Member order sets the numeric values, so do not reorder. FullName uses only the first letter
    /// of the member name.
    /// </summary>
    public enum PrsiClass {
        /// <summary>Class A (PAYE).</summary>
        A,

        /// <summary>Class A normally, but the employer is PRSI exempt.</summary>
        A_IsEmployerPrsiScheme,

        /// <summary>Class A normally, but the employee is a Community Employment participant.</summary>
        A_IsCommunityEmploymentParticipant,

        /// <summary>Class B.</summary>
        B,

        /// <summary>Class C (armed forces).</summary>
        C,

        /// <summary>Class D.</summary>
        D,

        /// <summary>Class H.</summary>
        H,

        /// <summary>Class J.</summary>
        J,

        /// <summary>Class J, but the employee is a Fás trainee.</summary>
        J_FásAllowance,

        /// <summary>Class K.</summary>
        K,

        /// <summary>Class M (no liability to pay but entitlement to benefits).</summary>
        M,

        /// <summary>Class S (self-employed).</summary>
        S,
    }
}
