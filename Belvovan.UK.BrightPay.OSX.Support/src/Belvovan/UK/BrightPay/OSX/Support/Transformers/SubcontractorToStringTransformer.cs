/*
 	# public access, anyone can access
	+ protected access, class members and inheritors can access
	~ internal access, only the assembly can access
	- private access, only members of the class can access
	/ protected internal access, either inheritors or within the assembly can access
	** readOnly
	*/
using System;
using Belvovan.UK.BrightPay.Data;


namespace Belvovan.UK.BrightPay.OSX.Support.Transformers
{
    /// <summary>
    /// Builds a subcontractor's display text from four strings and the chosen display style.
    /// </summary>
    public static class SubcontractorToStringTransformer
    {
        public static string TransformValues(string[] stringValues, int subcontractorNameDisplayStyle, bool isSubcontractorNameDisplayUtr, bool isSubcontractorNameDisplayNinoOrCrn, bool isSubcontractorNameDisplayWorksNumber)
        {
            // Order is fixed: name, UTR, NI number or CRN, works number.
            if (stringValues.Length != 4)
            {
                throw new Exception("Invalid input array length");
            }

            // e.g:
            // input array is: ["Name", "UTR", "National Insurance/Crn No", "Works Number"]
            // subcontractorNameDisplayStyle is '1'
            // isSubcontractorNameDisplayUtr == true
            // isSubcontractorNameDisplayNinoOrCrn == true
            // isSubcontractorNameDisplayWorksNumber == true
            // gives: "Name (UTR) (National Insurance/Crn No) (Works Number)"

            string retVal;

            var name = stringValues[0];
            var utr = stringValues[1];
            var nino = stringValues[2];
            var worksNumber = stringValues[3];

            switch (subcontractorNameDisplayStyle)
            {
                case (int)SubcontractorNameDisplayStyle.TradingName:
                    retVal = name;
                    break;

                case (int)SubcontractorNameDisplayStyle.Utr:
                    // Styles 2 to 4 show one identifier in place of the name, and fall back to the
                    // name when it is empty.
                    retVal = string.IsNullOrEmpty(utr) ? name : utr;
                    break;

                case (int)SubcontractorNameDisplayStyle.NinoOrCrn:
                    retVal = string.IsNullOrEmpty(nino) ? name : nino;
                    break;

                case (int)SubcontractorNameDisplayStyle.WorksNumber:
                    retVal = string.IsNullOrEmpty(worksNumber) ? name : worksNumber;
                    break;

                default:
                    retVal = name;
                    break;

            }

            // A suffix is skipped when its value is already the main text, so "UTR (UTR)" is never
            // shown; style 1 can add all three.
            if (subcontractorNameDisplayStyle != (int)SubcontractorNameDisplayStyle.Utr & isSubcontractorNameDisplayUtr && !string.IsNullOrEmpty(utr))
            {
                retVal = retVal + " (" + utr + ")";
            }

            if (subcontractorNameDisplayStyle != (int)SubcontractorNameDisplayStyle.NinoOrCrn & isSubcontractorNameDisplayNinoOrCrn && !string.IsNullOrEmpty(nino))
            {
                retVal = retVal + " (" + nino + ")";
            }

            if (subcontractorNameDisplayStyle != (int)SubcontractorNameDisplayStyle.WorksNumber & isSubcontractorNameDisplayWorksNumber && !string.IsNullOrEmpty(worksNumber))
            {
                retVal = retVal + " (" + worksNumber + ")";
            }

            return retVal;
        }
    }
}
