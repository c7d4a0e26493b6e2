/*
 * Internal hooks the Entities context can call on entities at lifecycle points: adding and saving
 * receive the ObjectStateEntry, while detaching, materialising and reverting receive only the
 * context. Reverting is split into before and after calls.
 */
using System.Data.Entity.Core.Objects;

namespace Belvovan.UK.BrightPay.Data
{
	internal interface IOnAdding
	{
		void OnAdding(Entities entities, ObjectStateEntry entry);
	}

	internal interface IOnDetaching
	{
		void OnDetaching(Entities entities);
	}

	internal interface IOnMaterialised
	{
		void OnMaterialised(Entities entities);
	}

	internal interface IOnReverting
	{
		void OnReverting(Entities entities);
		void OnReverted(Entities entities);
	}

	internal interface IOnSaving
	{
		void OnSaving(Entities entities, ObjectStateEntry entry);
	}
}
