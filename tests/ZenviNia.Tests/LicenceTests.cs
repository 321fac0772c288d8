/*
 * Checks that a model call on pelnoVan throws an exception naming the support contact while no
 * lease is set. The call must pass with a lease ending a day from now and be refused again once
 * the lease lies in the past. Lease feeds each such lease to Validation.Instance.OnLeaseChanged.
 */
using System;
using Rhino.PlugIns;
using Xunit;
using ZenviNia.Structure;

namespace ZenviNia.Tests
{
	public class LicenceTests
	{
		static void Lease(double days)
		{
			Validation.Instance.OnLeaseChanged(new LicenseLeaseChangedEventArgs(new LicenseLease("test", DateTime.UtcNow.AddDays(days))), null);
		}

		[Fact]
		public void ModelCallsAreRefusedWithoutAValidLeaseAndPassWithOne()
		{
			Host.NewDocument();
			try
			{
				var refused = Assert.Throws<Exception>(() => pelnoVan.allocateMaterial(new StructMaterial(0, "M1")));
				Assert.Contains(ErrorMessages.SupportContact, refused.Message);
				Lease(1);
				Assert.True(pelnoVan.allocateMaterial(new StructMaterial(0, "M2")) > 0);
				Lease(-1);
				Assert.Throws<Exception>(() => pelnoVan.allocateMaterial(new StructMaterial(0, "M3")));
			}
			finally
			{
				// Clearing the lease afterwards keeps a valid lease from carrying over into later
				// tests.
				Validation.Instance.OnLeaseChanged(null, null);
			}
		}
	}
}
