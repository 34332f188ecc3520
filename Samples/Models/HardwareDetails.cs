using System.ComponentModel;

namespace Samples.Models
{
	/// <summary>
	/// CPU Usage and Physical Memory categories and corresponding properties.
	/// </summary>
	public class HardwareDetails
	{
		/// <summary>
		/// Values are kept as preformatted strings, so the grid shows the thousands separators from
		/// GetValue rather than raw numbers.
		/// </summary>
		private string cpu1;
		private string cpu2;
		private string cpu3;
		private string cpu4;
		private string total;
		private string cached;
		private string available;
		private string free;
		private string handles;
		private string threads;
		private string processes;

		/// <summary>
		/// Creates a random value between floor and floor + range, formatted as a number.
		/// </summary>
		private static string GetValue(System.Random rand, int floor, int range)
		{
			// Random.Next(n) returns 0 to n-1, so range + 1 makes the upper bound inclusive: floor
			// 25, range 25 yields 25 to 50. "N0" adds group separators and no decimals, so 16400
			// becomes "16,400" under an English culture.
			return (floor + rand.Next(range + 1)).ToString("N0");
		}

		/// <summary>
		/// The value of the CPU 1 property, in CPU Usage (%).
		/// </summary>
		[Category("CPU Usage (%)"), DisplayName("CPU 1"), ReadOnly(true)]
		public string Cpu1
		{
			// ReadOnly(true) stops the grid from editing the value, but the setter remains so that
			// Create can fill it in.
			get { return cpu1; }
			set { cpu1 = value; }
		}

		/// <summary>
		/// The value of the CPU 2 property, in CPU Usage (%).
		/// </summary>
		[Category("CPU Usage (%)"), DisplayName("CPU 2"), ReadOnly(true)]
		public string Cpu2
		{
			get { return cpu2; }
			set { cpu2 = value; }
		}

		/// <summary>
		/// The value of the CPU 3 property, in CPU Usage (%).
		/// </summary>
		[Category("CPU Usage (%)"), DisplayName("CPU 3"), ReadOnly(true)]
		public string Cpu3
		{
			get { return cpu3; }
			set { cpu3 = value; }
		}

		/// <summary>
		/// The value of the CPU 4 property, in CPU Usage (%).
		/// </summary>
		[Category("CPU Usage (%)"), DisplayName("CPU 4"), ReadOnly(true)]
		public string Cpu4
		{
			get { return cpu4; }
			set { cpu4 = value; }
		}

		/// <summary>
		/// The value of the Total property, in Physical Memory (MB).
		/// </summary>
		[Category("Physical Memory (MB)"), ReadOnly(true)]
		public string Total
		{
			get { return total; }
			set { total = value; }
		}

		/// <summary>
		/// The value of the Cached property, in Physical Memory (MB).
		/// </summary>
		[Category("Physical Memory (MB)"), ReadOnly(true)]
		public string Cached
		{
			get { return cached; }
			set { cached = value; }
		}

		/// <summary>
		/// The value of the Available property, in Physical Memory (MB).
		/// </summary>
		[Category("Physical Memory (MB)"), ReadOnly(true)]
		public string Available
		{
			get { return available; }
			set { available = value; }
		}

		/// <summary>
		/// The value of the Free property, in Physical Memory (MB).
		/// </summary>
		[Category("Physical Memory (MB)"), ReadOnly(true)]
		public string Free
		{
			get { return free; }
			set { free = value; }
		}

		/// <summary>
		/// The value of the Handles property, in System.
		/// </summary>
		[Category("System"), ReadOnly(true)]
		public string Handles
		{
			get { return handles; }
			set { handles = value; }
		}

		/// <summary>
		/// The value of the Threads property, in System.
		/// </summary>
		[Category("System"), ReadOnly(true)]
		public string Threads
		{
			get { return threads; }
			set { threads = value; }
		}

		/// <summary>
		/// The value of the Processes property, in System.
		/// </summary>
		[Category("System"), ReadOnly(true)]
		public string Processes
		{
			get { return processes; }
			set { processes = value; }
		}

		/// <summary>
		/// Creates an instance of the HardwareDetails class with random values.
		/// </summary>
		public static HardwareDetails Create()
		{
			// One Random instance is shared by every property so the values are drawn from a
			// single seeded sequence.
			var rand = new System.Random();
			// Each call gives new random values, so a page reload shows different statistics.
			// Processes uses range 1 and can only be 80 or 81.
			var result = new HardwareDetails
			{
				Cpu1 = GetValue(rand, 25, 25),
				Cpu2 = GetValue(rand, 25, 25),
				Cpu3 = GetValue(rand, 25, 25),
				Cpu4 = GetValue(rand, 25, 25),
				Total = GetValue(rand, 16360, 100),
				Cached = GetValue(rand, 4984, 100),
				Available = GetValue(rand, 13126, 100),
				Free = GetValue(rand, 8160, 100),
				Handles = GetValue(rand, 32052, 10),
				Threads = GetValue(rand, 1092, 5),
				Processes = GetValue(rand, 80, 1)
			};
			return result;
		}
	}
}
