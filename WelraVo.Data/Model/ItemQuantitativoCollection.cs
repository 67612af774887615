/*
 * Serializable list of ItemQuantitativo entries with no members of its own.
 */
using System;
using System.Collections.Generic;

namespace WelraVo.Data.Model
{
	[Serializable]
	public class ItemQuantitativoCollection : List<ItemQuantitativo>
	{
	}
}
