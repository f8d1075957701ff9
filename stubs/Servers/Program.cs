// Stands in for the game's servers on this machine (they are not rebuilt): starts the game server, the
// chat server and the patch/geo-ip web server on loopback and runs until stopped. The host names the
// client uses reach 127.0.0.1 through /etc/hosts (hosts.sh beside this file).
// Usage: Servers [--game-port 16230] [--chat-port 9700] [--http-port 80] [--data data/patch]
//                [--nickname NAME ("" = a new account, asked for one)] [--country JP] [--crystals 100] [--gp 0]
//                [--level 1] [--tutorial done|1|STEP] [--notice TEXT] [--dimension-stones 0]
//                [--recall CHARACTER,... (this week's recalled characters)]
using System;
using System.Threading;

namespace Servers
{
	public class Settings
	{
		/// <summary>The patch version data/patch holds (its tables are in ver{Version}/DB).</summary>
		public const string Version = "1.001";
		public int GamePort = 16230;
		public int ChatPort = 9700;
		public int HttpPort = 80;
		public string DataDir = "data/patch";
		public string NickName = "Player";
		public string Country = "JP";
		/// <summary>The crystals a new account starts with.</summary>
		public long Crystals = 100;
		/// <summary>The GP (the transfer market's money) a new account starts with.</summary>
		public long Gp = 0;
		/// <summary>New accounts' level (its row of the shipped Ranks table).</summary>
		public int Level = 1;
		/// <summary>The level of new accounts' team cards.</summary>
		public int CardLevel = 1;
		/// <summary>The tutorial step new accounts start at (TutorialManager.c_nCompleteStep: done).</summary>
		public int TutorialStep = TutorialManager.c_nCompleteStep;
		/// <summary>The dimension stones (gacha saved points) a new account starts with.</summary>
		public int DimensionStones = 0;
		/// <summary>The servers' notices for the main page ("\." between two of them; "" none).</summary>
		public string Notice = "";
		/// <summary>The characters recalled this week (Characters ids, "," between two; "" none).</summary>
		public string Recall = "";

		public static Settings Parse(string[] args)
		{
			Settings s = new Settings();
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				switch (args[i])
				{
				case "--game-port": s.GamePort = int.Parse(args[i + 1]); break;
				case "--chat-port": s.ChatPort = int.Parse(args[i + 1]); break;
				case "--http-port": s.HttpPort = int.Parse(args[i + 1]); break;
				case "--data": s.DataDir = args[i + 1]; break;
				case "--nickname": s.NickName = args[i + 1]; break;
				case "--country": s.Country = args[i + 1]; break;
				case "--crystals": s.Crystals = long.Parse(args[i + 1]); break;
				case "--dimension-stones": s.DimensionStones = int.Parse(args[i + 1]); break;
				case "--gp": s.Gp = long.Parse(args[i + 1]); break;
				case "--level": s.Level = int.Parse(args[i + 1]); break;
				case "--card-level": s.CardLevel = int.Parse(args[i + 1]); break;
				case "--tutorial": s.TutorialStep = args[i + 1] == "done" ? TutorialManager.c_nCompleteStep : int.Parse(args[i + 1]); break;
				case "--notice": s.Notice = args[i + 1]; break;
				case "--recall": s.Recall = args[i + 1]; break;
				default: throw new ArgumentException("unknown option " + args[i]);
				}
			}
			return s;
		}
	}

	public class LoopbackServers : IDisposable
	{
		public GameServer Game, Chat;
		public PatchServer Patch;
		public World World;

		public static LoopbackServers Start(Settings settings)
		{
			World world = new World();
			LoopbackServers servers = new LoopbackServers
			{
				World = world,
				Game = new GameServer(settings, world, settings.GamePort, false),
				Chat = new GameServer(settings, world, settings.ChatPort, true),
				Patch = new PatchServer(settings)
			};
			servers.Game.Start();
			servers.Chat.Start();
			servers.Patch.Start();
			return servers;
		}

		public void Dispose()
		{
			Game.Stop();
			Chat.Stop();
			Patch.Stop();
		}

		static void Main(string[] args)
		{
			Settings settings = Settings.Parse(args);
			using (LoopbackServers servers = Start(settings))
			{
				Console.WriteLine("game :{0}, chat :{1}, http :{2} (data {3})", settings.GamePort, settings.ChatPort, servers.Patch.Port, settings.DataDir);
				Thread.Sleep(Timeout.Infinite);
			}
		}
	}
}
