/*
 * Lists the countries the data layer can hold as one enum. Each member's name is a three-letter
 * code, its value is a numeric code, and its Description attribute holds a readable country name.
 * Entity Framework maps the type to an enum in the BrightPayModel model and stores the integer
 * value. DataContractSerializer writes the member name, and code that reads DescriptionAttribute
 * can show the country name. Since each consumer keys on a different part of a member, renaming,
 * renumbering and rewording a member each affect different consumers.
 */
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace Belvovan.IE.BrightPay.Data
{
    /// <summary>
    /// Links this CLR enum to the enum named Country in the BrightPayModel namespace of the Entity
    /// Framework model, so the members here must stay matched with that model's members. Database
    /// columns hold the int value, so a stored 372 reads back as IRL only while IRL keeps 372;
    /// renumbering a member changes how existing rows are read.
    /// </summary>
    [EdmEnumType(NamespaceName = "BrightPayModel", Name = "Country")]
    [DataContract]
    public enum Country
    {
        /// <summary>
        /// EnumMember without a Value makes DataContractSerializer write the member name, AFG,
        /// rather than 4. Serialized data therefore breaks on a rename but survives a renumbering.
        /// A value that matches no member cannot be serialized this way, and that includes
        /// default(Country), which is 0 and names no member here. Values are plain ints, so a
        /// three-digit code like 004 is held as 4 and prints as "4" when cast to int.
        /// </summary>
        [EnumMember] [Description("Afghanistan")] AFG = 4,

        /// <summary>
        /// Members are declared in alphabetical order of their descriptions, not of their values,
        /// so ALA (248) sits between AFG (4) and ALB (8). Enum.GetValues sorts by value instead,
        /// giving AFG 4, ALB 8, ATA 10, DZA 12, and so on. Code that needs the alphabetical list
        /// must sort by description itself.
        /// </summary>
        [EnumMember] [Description("Åland Islands")] ALA = 248,

        [EnumMember] [Description("Albania")] ALB = 8,

        [EnumMember] [Description("Algeria")] DZA = 12,

        [EnumMember] [Description("American Samoa")] ASM = 16,

        [EnumMember] [Description("Andorra")] AND = 20,

        [EnumMember] [Description("Angola")] AGO = 24,

        [EnumMember] [Description("Anguilla")] AIA = 660,

        /// <summary>
        /// Territories and regions without statehood, such as Antarctica here, are members on the
        /// same footing as states. Nothing in the type separates the two kinds, so a filter for one
        /// kind needs its own list.
        /// </summary>
        [EnumMember] [Description("Antarctica")] ATA = 10,

        [EnumMember] [Description("Antigua and Barbuda")] ATG = 28,

        [EnumMember] [Description("Argentina")] ARG = 32,

        [EnumMember] [Description("Armenia")] ARM = 51,

        [EnumMember] [Description("Aruba")] ABW = 533,

        [EnumMember] [Description("Australia")] AUS = 36,

        [EnumMember] [Description("Austria")] AUT = 40,

        [EnumMember] [Description("Azerbaijan")] AZE = 31,

        [EnumMember] [Description("Bahamas")] BHS = 44,

        [EnumMember] [Description("Bahrain")] BHR = 48,

        [EnumMember] [Description("Bangladesh")] BGD = 50,

        [EnumMember] [Description("Barbados")] BRB = 52,

        [EnumMember] [Description("Belarus")] BLR = 112,

        [EnumMember] [Description("Belgium")] BEL = 56,

        [EnumMember] [Description("Belize")] BLZ = 84,

        [EnumMember] [Description("Benin")] BEN = 204,

        [EnumMember] [Description("Bermuda")] BMU = 60,

        [EnumMember] [Description("Bhutan")] BTN = 64,

        [EnumMember] [Description("Bolivia")] BOL = 68,

        /// <summary>
        /// Descriptions can contain commas and parentheses, as this one and "Congo (Democratic
        /// Republic of the)" do. Code that splits or parses description text on those characters
        /// would break such names apart.
        /// </summary>
        [EnumMember] [Description("Bonaire, Sint Eustatius and Saba")] BES = 535,

        [EnumMember] [Description("Bosnia and Herzegovina")] BIH = 70,

        [EnumMember] [Description("Botswana")] BWA = 72,

        [EnumMember] [Description("Bouvet Island")] BVT = 74,

        [EnumMember] [Description("Brazil")] BRA = 76,

        [EnumMember] [Description("British Indian Ocean Territory")] IOT = 86,

        [EnumMember] [Description("Brunei Darussalam")] BRN = 96,

        [EnumMember] [Description("Bulgaria")] BGR = 100,

        [EnumMember] [Description("Burkina Faso")] BFA = 854,

        [EnumMember] [Description("Burundi")] BDI = 108,

        [EnumMember] [Description("Cabo Verde")] CPV = 132,

        [EnumMember] [Description("Cambodia")] KHM = 116,

        [EnumMember] [Description("Cameroon")] CMR = 120,

        [EnumMember] [Description("Canada")] CAN = 124,

        [EnumMember] [Description("Cayman Islands")] CYM = 136,

        [EnumMember] [Description("Central African Republic")] CAF = 140,

        [EnumMember] [Description("Chad")] TCD = 148,

        [EnumMember] [Description("Chile")] CHL = 152,

        [EnumMember] [Description("China")] CHN = 156,

        [EnumMember] [Description("Christmas Island")] CXR = 162,

        [EnumMember] [Description("Cocos (Keeling) Islands")] CCK = 166,

        [EnumMember] [Description("Colombia")] COL = 170,

        [EnumMember] [Description("Comoros")] COM = 174,

        [EnumMember] [Description("Congo")] COG = 178,

        [EnumMember] [Description("Congo (Democratic Republic of the)")] COD = 180,

        [EnumMember] [Description("Cook Islands")] COK = 184,

        [EnumMember] [Description("Costa Rica")] CRI = 188,

        /// <summary>
        /// Descriptions like this one hold non-ASCII letters (ô, and elsewhere Å, ç, é). The source
        /// file must be saved in an encoding that keeps them, or the display names change silently.
        /// </summary>
        [EnumMember] [Description("Côte d'Ivoire")] CIV = 384,

        [EnumMember] [Description("Croatia")] HRV = 191,

        [EnumMember] [Description("Cuba")] CUB = 192,

        [EnumMember] [Description("Curaçao")] CUW = 531,

        [EnumMember] [Description("Cyprus")] CYP = 196,

        [EnumMember] [Description("Czech Republic")] CZE = 203,

        [EnumMember] [Description("Denmark")] DNK = 208,

        [EnumMember] [Description("Djibouti")] DJI = 262,

        [EnumMember] [Description("Dominica")] DMA = 212,

        [EnumMember] [Description("Dominican Republic")] DOM = 214,

        [EnumMember] [Description("Ecuador")] ECU = 218,

        [EnumMember] [Description("Egypt")] EGY = 818,

        [EnumMember] [Description("El Salvador")] SLV = 222,

        [EnumMember] [Description("Equatorial Guinea")] GNQ = 226,

        [EnumMember] [Description("Eritrea")] ERI = 232,

        [EnumMember] [Description("Estonia")] EST = 233,

        [EnumMember] [Description("Ethiopia")] ETH = 231,

        [EnumMember] [Description("Falkland Islands (Malvinas)")] FLK = 238,

        [EnumMember] [Description("Faroe Islands")] FRO = 234,

        [EnumMember] [Description("Fiji")] FJI = 242,

        [EnumMember] [Description("Finland")] FIN = 246,

        [EnumMember] [Description("France")] FRA = 250,

        [EnumMember] [Description("French Guiana")] GUF = 254,

        [EnumMember] [Description("French Polynesia")] PYF = 258,

        [EnumMember] [Description("French Southern Territories")] ATF = 260,

        [EnumMember] [Description("Gabon")] GAB = 266,

        [EnumMember] [Description("Gambia")] GMB = 270,

        [EnumMember] [Description("Georgia")] GEO = 268,

        [EnumMember] [Description("Germany")] DEU = 276,

        [EnumMember] [Description("Ghana")] GHA = 288,

        [EnumMember] [Description("Gibraltar")] GIB = 292,

        [EnumMember] [Description("Greece")] GRC = 300,

        [EnumMember] [Description("Greenland")] GRL = 304,

        [EnumMember] [Description("Grenada")] GRD = 308,

        [EnumMember] [Description("Guadeloupe")] GLP = 312,

        [EnumMember] [Description("Guam")] GUM = 316,

        [EnumMember] [Description("Guatemala")] GTM = 320,

        [EnumMember] [Description("Guernsey")] GGY = 831,

        [EnumMember] [Description("Guinea")] GIN = 324,

        [EnumMember] [Description("Guinea-Bissau")] GNB = 624,

        [EnumMember] [Description("Guyana")] GUY = 328,

        [EnumMember] [Description("Haiti")] HTI = 332,

        [EnumMember] [Description("Heard Island and McDonald Islands")] HMD = 334,

        [EnumMember] [Description("Holy See")] VAT = 336,

        [EnumMember] [Description("Honduras")] HND = 340,

        [EnumMember] [Description("Hong Kong")] HKG = 344,

        [EnumMember] [Description("Hungary")] HUN = 348,

        [EnumMember] [Description("Iceland")] ISL = 352,

        [EnumMember] [Description("India")] IND = 356,

        [EnumMember] [Description("Indonesia")] IDN = 360,

        [EnumMember] [Description("Iran")] IRN = 364,

        [EnumMember] [Description("Iraq")] IRQ = 368,

        /// <summary>
        /// (Country)372 yields IRL. Casting an int with no member, such as 0 or 999, still succeeds
        /// and yields an unnamed value whose ToString is just the digits. Input from outside
        /// therefore needs Enum.IsDefined, or a similar check, to reject such numbers.
        /// </summary>
        [EnumMember] [Description("Ireland")] IRL = 372,

        [EnumMember] [Description("Isle of Man")] IMN = 833,

        [EnumMember] [Description("Israel")] ISR = 376,

        [EnumMember] [Description("Italy")] ITA = 380,

        [EnumMember] [Description("Jamaica")] JAM = 388,

        [EnumMember] [Description("Japan")] JPN = 392,

        [EnumMember] [Description("Jersey")] JEY = 832,

        [EnumMember] [Description("Jordan")] JOR = 400,

        [EnumMember] [Description("Kazakhstan")] KAZ = 398,

        [EnumMember] [Description("Kenya")] KEN = 404,

        [EnumMember] [Description("Kiribati")] KIR = 296,

        [EnumMember] [Description("Korea (Democratic People's Republic of)")] PRK = 408,

        [EnumMember] [Description("Korea (Republic of)")] KOR = 410,

        [EnumMember] [Description("Kuwait")] KWT = 414,

        [EnumMember] [Description("Kyrgyzstan")] KGZ = 417,

        [EnumMember] [Description("Lao People's Democratic Republic")] LAO = 418,

        [EnumMember] [Description("Latvia")] LVA = 428,

        [EnumMember] [Description("Lebanon")] LBN = 422,

        [EnumMember] [Description("Lesotho")] LSO = 426,

        [EnumMember] [Description("Liberia")] LBR = 430,

        [EnumMember] [Description("Libya")] LBY = 434,

        [EnumMember] [Description("Liechtenstein")] LIE = 438,

        [EnumMember] [Description("Lithuania")] LTU = 440,

        [EnumMember] [Description("Luxembourg")] LUX = 442,

        [EnumMember] [Description("Macao")] MAC = 446,

        [EnumMember] [Description("Macedonia")] MKD = 807,

        [EnumMember] [Description("Madagascar")] MDG = 450,

        [EnumMember] [Description("Malawi")] MWI = 454,

        [EnumMember] [Description("Malaysia")] MYS = 458,

        [EnumMember] [Description("Maldives")] MDV = 462,

        [EnumMember] [Description("Mali")] MLI = 466,

        [EnumMember] [Description("Malta")] MLT = 470,

        [EnumMember] [Description("Marshall Islands")] MHL = 584,

        [EnumMember] [Description("Martinique")] MTQ = 474,

        [EnumMember] [Description("Mauritania")] MRT = 478,

        [EnumMember] [Description("Mauritius")] MUS = 480,

        [EnumMember] [Description("Mayotte")] MYT = 175,

        [EnumMember] [Description("Mexico")] MEX = 484,

        [EnumMember] [Description("Micronesia")] FSM = 583,

        [EnumMember] [Description("Moldova")] MDA = 498,

        [EnumMember] [Description("Monaco")] MCO = 492,

        [EnumMember] [Description("Mongolia")] MNG = 496,

        [EnumMember] [Description("Montenegro")] MNE = 499,

        [EnumMember] [Description("Montserrat")] MSR = 500,

        [EnumMember] [Description("Morocco")] MAR = 504,

        [EnumMember] [Description("Mozambique")] MOZ = 508,

        [EnumMember] [Description("Myanmar")] MMR = 104,

        [EnumMember] [Description("Namibia")] NAM = 516,

        [EnumMember] [Description("Nauru")] NRU = 520,

        [EnumMember] [Description("Nepal")] NPL = 524,

        [EnumMember] [Description("Netherlands")] NLD = 528,

        [EnumMember] [Description("New Caledonia")] NCL = 540,

        [EnumMember] [Description("New Zealand")] NZL = 554,

        [EnumMember] [Description("Nicaragua")] NIC = 558,

        [EnumMember] [Description("Niger")] NER = 562,

        [EnumMember] [Description("Nigeria")] NGA = 566,

        [EnumMember] [Description("Niue")] NIU = 570,

        [EnumMember] [Description("Norfolk Island")] NFK = 574,

        [EnumMember] [Description("Northern Mariana Islands")] MNP = 580,

        [EnumMember] [Description("Norway")] NOR = 578,

        [EnumMember] [Description("Oman")] OMN = 512,

        [EnumMember] [Description("Pakistan")] PAK = 586,

        [EnumMember] [Description("Palau")] PLW = 585,

        [EnumMember] [Description("Palestine, State of")] PSE = 275,

        [EnumMember] [Description("Panama")] PAN = 591,

        [EnumMember] [Description("Papua New Guinea")] PNG = 598,

        [EnumMember] [Description("Paraguay")] PRY = 600,

        [EnumMember] [Description("Peru")] PER = 604,

        [EnumMember] [Description("Philippines")] PHL = 608,

        [EnumMember] [Description("Pitcairn")] PCN = 612,

        [EnumMember] [Description("Poland")] POL = 616,

        [EnumMember] [Description("Portugal")] PRT = 620,

        [EnumMember] [Description("Puerto Rico")] PRI = 630,

        [EnumMember] [Description("Qatar")] QAT = 634,

        [EnumMember] [Description("Réunion")] REU = 638,

        [EnumMember] [Description("Romania")] ROU = 642,

        [EnumMember] [Description("Russian Federation")] RUS = 643,

        [EnumMember] [Description("Rwanda")] RWA = 646,

        [EnumMember] [Description("Saint Barthélemy")] BLM = 652,

        [EnumMember] [Description("Saint Helena, Ascension and Tristan da Cunha")] SHN = 654,

        [EnumMember] [Description("Saint Kitts and Nevis")] KNA = 659,

        [EnumMember] [Description("Saint Lucia")] LCA = 662,

        [EnumMember] [Description("Saint Martin")] MAF = 663,

        [EnumMember] [Description("Saint Pierre and Miquelon")] SPM = 666,

        [EnumMember] [Description("Saint Vincent and the Grenadines")] VCT = 670,

        [EnumMember] [Description("Samoa")] WSM = 882,

        [EnumMember] [Description("San Marino")] SMR = 674,

        [EnumMember] [Description("Sao Tome and Principe")] STP = 678,

        [EnumMember] [Description("Saudi Arabia")] SAU = 682,

        [EnumMember] [Description("Senegal")] SEN = 686,

        [EnumMember] [Description("Serbia")] SRB = 688,

        [EnumMember] [Description("Seychelles")] SYC = 690,

        [EnumMember] [Description("Sierra Leone")] SLE = 694,

        [EnumMember] [Description("Singapore")] SGP = 702,

        [EnumMember] [Description("Sint Maarten")] SXM = 534,

        [EnumMember] [Description("Slovakia")] SVK = 703,

        [EnumMember] [Description("Slovenia")] SVN = 705,

        [EnumMember] [Description("Solomon Islands")] SLB = 90,

        [EnumMember] [Description("Somalia")] SOM = 706,

        [EnumMember] [Description("South Africa")] ZAF = 710,

        [EnumMember] [Description("South Georgia and the South Sandwich Islands")] SGS = 239,

        [EnumMember] [Description("South Sudan")] SSD = 728,

        [EnumMember] [Description("Spain")] ESP = 724,

        [EnumMember] [Description("Sri Lanka")] LKA = 144,

        [EnumMember] [Description("Sudan")] SDN = 729,

        [EnumMember] [Description("Suriname")] SUR = 740,

        [EnumMember] [Description("Svalbard and Jan Mayen")] SJM = 744,

        [EnumMember] [Description("Swaziland")] SWZ = 748,

        [EnumMember] [Description("Sweden")] SWE = 752,

        [EnumMember] [Description("Switzerland")] CHE = 756,

        [EnumMember] [Description("Syrian Arab Republic")] SYR = 760,

        [EnumMember] [Description("Taiwan")] TWN = 158,

        [EnumMember] [Description("Tajikistan")] TJK = 762,

        [EnumMember] [Description("Tanzania")] TZA = 834,

        [EnumMember] [Description("Thailand")] THA = 764,

        [EnumMember] [Description("Timor-Leste")] TLS = 626,

        [EnumMember] [Description("Togo")] TGO = 768,

        [EnumMember] [Description("Tokelau")] TKL = 772,

        [EnumMember] [Description("Tonga")] TON = 776,

        [EnumMember] [Description("Trinidad and Tobago")] TTO = 780,

        [EnumMember] [Description("Tunisia")] TUN = 788,

        [EnumMember] [Description("Turkey")] TUR = 792,

        [EnumMember] [Description("Turkmenistan")] TKM = 795,

        [EnumMember] [Description("Turks and Caicos Islands")] TCA = 796,

        [EnumMember] [Description("Tuvalu")] TUV = 798,

        [EnumMember] [Description("Uganda")] UGA = 800,

        [EnumMember] [Description("Ukraine")] UKR = 804,

        [EnumMember] [Description("United Arab Emirates")] ARE = 784,

        /// <summary>
        /// Enum.Parse accepts "GBR" by name and also "826" by number. It does not accept the
        /// description "United Kingdom", so turning a display name back into a member needs a
        /// search over the DescriptionAttribute values.
        /// </summary>
        [EnumMember] [Description("United Kingdom")] GBR = 826,

        [EnumMember] [Description("United States of America")] USA = 840,

        [EnumMember] [Description("United States Minor Outlying Islands")] UMI = 581,

        [EnumMember] [Description("Uruguay")] URY = 858,

        [EnumMember] [Description("Uzbekistan")] UZB = 860,

        [EnumMember] [Description("Vanuatu")] VUT = 548,

        [EnumMember] [Description("Venezuela")] VEN = 862,

        [EnumMember] [Description("Viet Nam")] VNM = 704,

        [EnumMember] [Description("Virgin Islands (British)")] VGB = 92,

        [EnumMember] [Description("Virgin Islands (U.S.)")] VIR = 850,

        [EnumMember] [Description("Wallis and Futuna")] WLF = 876,

        [EnumMember] [Description("Western Sahara")] ESH = 732,

        [EnumMember] [Description("Yemen")] YEM = 887,

        [EnumMember] [Description("Zambia")] ZMB = 894,

        /// <summary>
        /// ZWE closes the declaration, but its value 716 is not the largest; ZMB's 894 is, so the
        /// highest value cannot be read off the last member. A new member needs a value no other
        /// member uses. If two members shared a value, ToString and Enum.GetName could return
        /// either name, and a serialized name could change after a round trip through the database.
        /// </summary>
        [EnumMember] [Description("Zimbabwe")] ZWE = 716
    }
}
