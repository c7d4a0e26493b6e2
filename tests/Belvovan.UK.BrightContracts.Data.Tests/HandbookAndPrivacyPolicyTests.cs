using System.Linq;
using Xunit;

namespace Belvovan.UK.BrightContracts.Data.Tests
{
    public class HandbookAndPrivacyPolicyTests : DataFile
    {
        [Fact]
        public void ANewFilesHandbookAndPrivacyPolicyHoldTheirDefaultSectionsAndTakeTheOptionalOnesChosenAtSetup()
        {
            Entities.CreateDataFile(FilePath, NewEmployer());

            using (Entities entities = Entities.FromFile(FilePath))
            {
                Handbook handbook = entities.Handbook;
                Assert.False(handbook.IsSetup);
                Assert.Equal(new[] { "Welcome", "Equal Opportunities", "Health and Safety", "Disciplinary Procedure", "Grievance Procedure" }, handbook.HandbookSections.Where(e => e.ParentSection == null).OrderBy(e => e.Order).Select(e => e.Title));
                Assert.Equal("Accidents at Work", handbook.HandbookSections.Single(e => e.Title == "Health and Safety").ChildSections.Single().Title);
                Assert.Contains("Welcome to Example Trading Ltd.", handbook.HandbookSections.Single(e => e.Title == "Welcome").Content);

                // As the setup screens do with the optional sections the user picked.
                handbook.AddPredefinedSections(new long[] { 8 }, false);
                handbook.IsSetup = true;
                PrivacyPolicy privacyPolicy = entities.PrivacyPolicy;
                Assert.Equal(5, privacyPolicy.PrivacyPolicySections.Count);
                Assert.Contains("Example Trading Ltd is the controller", privacyPolicy.PrivacyPolicySections.Single(e => e.Title == "Introduction").Content);
                privacyPolicy.AddPredefinedSections(new long[] { 6 }, false);
                entities.SaveChanges();
            }

            using (Entities entities = Entities.FromFile(FilePath))
            {
                HandbookSection socialMedia = entities.Handbook.HandbookSections.Single(e => e.AdminId == 8);
                Assert.Equal(6, socialMedia.Order);
                Assert.Contains("about Example Trading Ltd, its customers", socialMedia.Content);
                Assert.Equal(6, entities.PrivacyPolicy.PrivacyPolicySections.Single(e => e.Title == "CCTV").Order);
            }
        }
    }
}
