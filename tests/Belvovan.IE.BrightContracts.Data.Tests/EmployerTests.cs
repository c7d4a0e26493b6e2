using System;
using Belvovan.IE.BrightContracts.Data;
using Xunit;

namespace Belvovan.IE.BrightContracts.Data.Tests
{
    public class EmployerTests
    {
        [Fact]
        public void ANewPrivacyPolicyDefinitionLeavesTheHandbooksSkippedUpdateDate()
        {
            var skipped = new DateTime(2024, 6, 1);
            var employer = new Employer { PrivacyPolicySectionsDefinition = "<PrivacyPolicySectionsDefinition><PrivacyPolicySection Id=\"1\" /></PrivacyPolicySectionsDefinition>", OverridingHandbookSectionsDefinitionDate = skipped };

            employer.PreparePrivacyPolicySectionsDefinitionUpdate("<PrivacyPolicySectionsDefinition />");

            Assert.Equal("<PrivacyPolicySectionsDefinition />", employer.PrivacyPolicySectionsDefinition);
            Assert.Equal(skipped, employer.OverridingHandbookSectionsDefinitionDate);
        }
    }
}
