// Stand-in for ByteSmith.WindowsAzure.Messaging (a client of Azure Notification Hubs) and the hub itself:
// the hub's registrations live in a JSON file named after the hub's path, under the Personal folder,
// read at each call and written at each change (CAPATAZ verifies a registration by editing its tags).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace ByteSmith.WindowsAzure.Messaging
{
	public class Registration
	{
		public string RegistrationId { get; set; }
		public string PnsToken { get; set; }
		public IEnumerable<string> Tags { get; set; }
		public DateTime? ExpiresAt { get; set; }
		public DateTime? UpdatedAt { get; set; }
		public DateTime? PublishedAt { get; set; }
	}

	public class NotificationHub
	{
		readonly string file;

		public NotificationHub(string notificationHubPath, string connectionString)
		{
			file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), notificationHubPath + ".json");
		}

		public Task<Registration> RegisterAsync(Registration registration)
		{
			var now = DateTime.UtcNow;
			var stored = new Registration
			{
				RegistrationId = Guid.NewGuid().ToString("N"),
				PnsToken = registration.PnsToken,
				Tags = registration.Tags.ToList(),
				ExpiresAt = now.AddDays(90),
				UpdatedAt = now,
				PublishedAt = now
			};
			var registrations = Read();
			registrations.Add(stored);
			Write(registrations);
			return Task.FromResult(stored);
		}

		public Task<List<Registration>> GetRegistrationsByTagAsync(string tag) =>
			Task.FromResult(Read().Where(r => r.Tags != null && r.Tags.Contains(tag)).ToList());

		public Task UnregisterAllAsync(string pnsToken)
		{
			Write(Read().Where(r => r.PnsToken != pnsToken).ToList());
			return Task.CompletedTask;
		}

		List<Registration> Read() =>
			(File.Exists(file) ? JsonConvert.DeserializeObject<List<Registration>>(File.ReadAllText(file)) : null) ?? new List<Registration>();

		void Write(List<Registration> registrations) => File.WriteAllText(file, JsonConvert.SerializeObject(registrations, Formatting.Indented));
	}
}
