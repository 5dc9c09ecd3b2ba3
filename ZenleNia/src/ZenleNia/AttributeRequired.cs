/*
 * Declares an attribute class with no members and no stored data.
 */
using System;

namespace ZenleNia
{
	public class AttributeRequired: Attribute
	{
		public AttributeRequired()
		{
		}
	}
}
