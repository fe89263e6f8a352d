/*
 * Holds an integration's id, name, active flag and the time it was linked.
 */
using System;

namespace PrideRio.Core
{ 
	public class Integration
	{
		public Integration()
		{
		}
        public int Id { get; set; }
        public string Name { get; set; }
        public bool IsActive { get; set; }
        public DateTime LinkedOn { get; set; }
	}
}
