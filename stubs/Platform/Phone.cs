// Stands in for the phone: the Xamarin.Forms platform services that the phone's platform project
// gave the app, and the main thread that runs its queued work.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace PelsaRix.Platform
{
    /// <summary>The phone: its platform services and its main loop.</summary>
    public static class Phone
    {
        /// <summary>The main loop of the thread that last called Start.</summary>
        public static MainLoop Loop { get; private set; }

        /// <summary>Every address handed to the browser or the map app, in order.</summary>
        public static List<string> OpenedUris { get; } = new List<string>();

        /// <summary>Where `open &lt;uri&gt;` is printed; null prints nothing.</summary>
        public static TextWriter Out { get; set; }

        /// <summary>Makes the calling thread the phone's main thread and sets up Xamarin.Forms.</summary>
        public static void Start()
        {
            Loop = new MainLoop();
            SynchronizationContext.SetSynchronizationContext(Loop);
            OpenedUris.Clear();
            Device.PlatformServices = new PlatformServices();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, SystemResources>();
        }

        internal static void Open(Uri uri)
        {
            OpenedUris.Add(uri.OriginalString);
            Out?.WriteLine("open " + uri.OriginalString);
        }
    }

    /// <summary>The main thread's queue of work; async void methods count as outstanding work.</summary>
    public sealed class MainLoop : SynchronizationContext
    {
        private readonly BlockingCollection<(SendOrPostCallback, object)> queue = new BlockingCollection<(SendOrPostCallback, object)>();
        private int operations;

        public Thread Thread { get; } = Thread.CurrentThread;

        /// <summary>When work was last posted or run.</summary>
        public DateTime LastActivity { get; private set; } = DateTime.UtcNow;

        public int Operations => Volatile.Read(ref operations);

        public bool HasWork => queue.Count > 0;

        public override void Post(SendOrPostCallback d, object state)
        {
            LastActivity = DateTime.UtcNow;
            queue.Add((d, state));
        }

        public override SynchronizationContext CreateCopy() => this;

        public override void OperationStarted() => Interlocked.Increment(ref operations);

        public override void OperationCompleted() => Interlocked.Decrement(ref operations);

        /// <summary>Runs one queued item, waiting for one up to the given time.</summary>
        public bool RunOne(TimeSpan wait)
        {
            if (!queue.TryTake(out var item, wait))
            {
                return false;
            }
            LastActivity = DateTime.UtcNow;
            item.Item1(item.Item2);
            return true;
        }
    }

    /// <summary>The platform services of Xamarin.Forms on this machine.</summary>
    internal sealed class PlatformServices : IPlatformServices
    {
        public bool IsInvokeRequired => Thread.CurrentThread != Phone.Loop.Thread;

        public string RuntimePlatform => "Console";

        public OSAppTheme RequestedTheme => OSAppTheme.Unspecified;

        public void BeginInvokeOnMainThread(Action action) => Phone.Loop.Post(_ => action(), null);

        public Ticker CreateTicker() => new LoopTicker();

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input)));

        public Color GetNamedColor(string name) => Color.Default;

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 12;
                case NamedSize.Medium: return 16;
                case NamedSize.Large: return 20;
                default: return 14;
            }
        }

        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(Size.Zero);

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => Task.FromResult(Stream.Null);

        public IIsolatedStorageFile GetUserStoreForApplication() => new UserStore(Path.Combine(Path.GetTempPath(), "PelsaRix.store"));

        public void OpenUriAction(Uri uri) => Phone.Open(uri);

        public void QuitApplication()
        {
        }

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => Phone.Loop.Post(__ =>
            {
                if (!callback())
                {
                    timer.Dispose();
                }
            }, null), null, interval, interval);
        }
    }

    /// <summary>Drives Xamarin.Forms' animations from the main loop.</summary>
    internal sealed class LoopTicker : Ticker
    {
        private Timer timer;

        protected override void EnableTimer()
        {
            timer = new Timer(_ => Phone.Loop.Post(__ => SendSignals(), null), null, 16, 16);
        }

        protected override void DisableTimer()
        {
            timer?.Dispose();
            timer = null;
        }
    }

    /// <summary>The app's own storage (Xamarin.Forms keeps its image cache there): a folder.</summary>
    internal sealed class UserStore : IIsolatedStorageFile
    {
        private readonly string root;

        public UserStore(string root)
        {
            this.root = root;
        }

        private string Full(string path) => Path.Combine(root, path);

        public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(Full(path)));

        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));

        public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));

        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path))));

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => Task.FromResult<Stream>(File.Open(Full(path), mode, access));

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => Task.FromResult<Stream>(File.Open(Full(path), mode, access, share));
    }

    /// <summary>The phone's system styles: none.</summary>
    internal sealed class SystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }
}
