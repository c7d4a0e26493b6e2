/*
 * Sorts National Insurance category letters into groups through boolean predicates, each a fixed
 * membership test with no state. The groups overlap, so one letter can satisfy several predicates;
 * for example, F is both standard and freeport, and R is both standard and mariner. A caller that
 * needs a single classification must choose which predicate to test first. Two of the predicates
 * test ranges over the enum, so they depend on its declaration order.
 */
namespace Belvovan.UK.Workings {
    public static class NationalInsuranceTableExtensions {
        public static bool IsStandard(this NationalInsuranceTable table) {
            switch(table) {
                case NationalInsuranceTable.A:
                case NationalInsuranceTable.F:
                case NationalInsuranceTable.N:
                case NationalInsuranceTable.R:
                    return true;
                default:
                    return false;
            }
        }

        public static bool IsMwrre(this NationalInsuranceTable table) {
            switch (table) {
                case NationalInsuranceTable.B:
                case NationalInsuranceTable.E:
                case NationalInsuranceTable.I:
                case NationalInsuranceTable.T:
                    return true;
                default:
                    return false;
            }
        }

        public static bool IsDeferment(this NationalInsuranceTable table) {
            switch (table) {
                case NationalInsuranceTable.D:
                case NationalInsuranceTable.J:
                case NationalInsuranceTable.L:
                case NationalInsuranceTable.Q:
                    return true;
                default:
                    return false;
            }
        }

        public static bool IsStatePensionAge(this NationalInsuranceTable table) {
            switch (table) {
                case NationalInsuranceTable.C:
                case NationalInsuranceTable.K:
                case NationalInsuranceTable.S:
                case NationalInsuranceTable.W:
                    return true;
                default:
                    return false;
            }
        }

        public static bool IsStandardUnder21(this NationalInsuranceTable table) {
            if(table == NationalInsuranceTable.M || table == NationalInsuranceTable.Y) {
                return true;
            } else {
                return false;
            }
        }

        public static bool IsDefermentUnder21(this NationalInsuranceTable table) {
            if (table == NationalInsuranceTable.P || table == NationalInsuranceTable.Z) {
                return true;
            } else {
                return false;
            }
        }

        public static bool IsApprentice(this NationalInsuranceTable table) {
            // Inclusive range in declaration order; H directly follows G, so this matches exactly
            // G and H, and any member inserted between them would also match.
            if(table >= NationalInsuranceTable.G && table <= NationalInsuranceTable.H) {
                return true;
            } else {
                return false;
            }
        }

        public static bool IsFreeport(this NationalInsuranceTable table) {
            switch (table) {
                case NationalInsuranceTable.F:
                case NationalInsuranceTable.I:
                case NationalInsuranceTable.L:
                case NationalInsuranceTable.S:
                    return true;
                default:
                    return false;
            }
        }

        public static bool IsInvestmentZone(this NationalInsuranceTable table) {
            // Because && binds tighter than ||, this reads as (D through E in declaration order)
            // or K or N. In the current order that means D, E, K and N, and each also belongs to
            // another group.
            if(table >= NationalInsuranceTable.D && table <= NationalInsuranceTable.E || table == NationalInsuranceTable.K || table == NationalInsuranceTable.N) {
                return true;
            } else {
                return false;
            }
        }

        public static bool IsVeteran(this NationalInsuranceTable table) {
            return table == NationalInsuranceTable.V;
        }

        public static bool IsMariner(this NationalInsuranceTable table) {
            // Every mariner letter is also matched by another predicate: G apprentice, Q and P
            // deferment, R standard, T MWRRE, W state pension age, and Y standard under 21.
            switch(table) {
                case NationalInsuranceTable.G:
                case NationalInsuranceTable.Q:
                case NationalInsuranceTable.P:
                case NationalInsuranceTable.R:
                case NationalInsuranceTable.T:
                case NationalInsuranceTable.W:
                case NationalInsuranceTable.Y:
                    return true;
                default:
                    return false;
            }
        }
    }
}
