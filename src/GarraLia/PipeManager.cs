using System;
using System.Threading;
using System.Collections;
using System.Collections.Generic;
using AppModule.NamedPipes;
using AppModule.InterProcessComm;


namespace GarraLia
{
	/// <summary>
	/// Custom EventArgs for passing the request bytes from the ClientPipe to the main application.
	/// </summary>
	public class PipeRequestEventArgs : EventArgs
	{
		public string Message { get; private set; }
		
		public PipeRequestEventArgs(string message)
		{
			Message = message;
		}
	}
		
	public sealed class PipeManager : AppModule.InterProcessComm.IChannelManager 
	{
		private UInt32 NumberPipes = 5;	//-> max Anzah an Verb. gleichzeitig eines Prozesses + 1
		private UInt32 OutBuffer = 512;
		private UInt32 InBuffer = 512;
		
		private const int MAX_READ_BYTES = 5000;

		private const int PIPE_MAX_STUCK_TIME = 5000;		
		
		private bool _listen = true;
		
		/// <summary>
		/// A synchronized wrapper around _pipes, shared by the listening thread and callers of
		/// RemoveServerChannel. Keys are native pipe handles stored as int.
		/// </summary>
		public Hashtable Pipes;

		private Hashtable _pipes = new Hashtable();
		public object SyncRoot = new object();
		
		public event EventHandler<PipeRequestEventArgs> OnRequest;
		private string PipeName = "cyrevio_editor_pipe";
		
		private int numChannels = 0;
		
		private Thread MainThread;
		private System.Threading.ManualResetEvent Mre;
		
		public bool Listen
		{
			get 
			{
				return this._listen;
			}
			set
			{
				this._listen = value;
			}
		}

		/// <summary>
		/// Starts the listening loop on a background thread, so the loop does not keep the process
		/// alive on exit.
		/// </summary>
		public void Initialize()
		{
			this.Pipes = System.Collections.Hashtable.Synchronized(this._pipes);
				
			this.Mre = new System.Threading.ManualResetEvent(false);
			
			this.MainThread = new Thread(new ThreadStart(this.Start));
			this.MainThread.IsBackground = true;
			this.MainThread.Name = "cyrevio_editor_pipe Thread";
			this.MainThread.Start();

			
			Thread.Sleep(1000);	//Wait for threads!
		}

		/// <summary>
		/// Handlers run on the thread that calls this, which is not necessarily the UI thread.
		/// </summary>
		public string HandleRequest(string request)
		{
			if (OnRequest != null)
				OnRequest(this, new PipeRequestEventArgs(request));

			string response = "Response to: " + request;
			return response;
		}

		/// <summary>
		/// This is the main PipeServer processing loop.  It will process any 
		/// incoming connections and spawn new PClientPipes.  There is a timeout
		/// loop to check for PClientPipes getting stuck/blocked, which will kill any 
		/// and all blocked processes.
		/// </summary>
		private void Start()
		{
			while (this._listen)
			{
				try
				{
					// kill any stuck pipes
					int[] handles = new int[this.Pipes.Keys.Count];
					// Keys are copied first so that RemoveServerChannel can change the table while
					// the loop walks it.
					this.Pipes.Keys.CopyTo(handles, 0);
					
					ServerNamedPipe np;
					
					for (int i = 0; i < handles.Length; i++)
					{
						np = (ServerNamedPipe)this.Pipes[handles[i]];
						
						if(np != null)
						{
							if (DateTime.Now.Subtract(np.LastAction).TotalMilliseconds > PIPE_MAX_STUCK_TIME)
							{
								// A pipe still waiting for a client is never killed, however long
								// it has been idle.
								if(np.PipeConnection.GetState() != InterProcessConnectionState.WaitingForClient)
								{
									np.Listen = false;
									
									np.PipeThread.Abort();
									RemoveServerChannel(np.PipeConnection.NativeHandle);
								}
							}
						}
					}

					
					//Add new Pipe!
					if (this.numChannels <= NumberPipes) 
					{
						ServerNamedPipe serverPipe= new ServerNamedPipe(PipeName, OutBuffer, InBuffer, MAX_READ_BYTES, false);
						
						try
						{
							// The channel is counted before Connect, so that the catch below, which
							// uncounts it, stays even when Connect throws.
							Interlocked.Increment(ref this.numChannels);
							// This can block until a client connects. Stop makes dummy client
							// connections to release it.
							serverPipe.Connect();
							serverPipe.LastAction = DateTime.Now;
							serverPipe.Start();
							this.Pipes.Add(serverPipe.PipeConnection.NativeHandle,serverPipe);
						}
						catch(InterProcessIOException)
						{
							RemoveServerChannel(serverPipe.PipeConnection.NativeHandle);
							serverPipe.Dispose();
						}
					}
					else
					{
						Mre.Reset();
						// Sleeps up to one second, or until WakeUp signals that a channel slot was
						// freed.
						Mre.WaitOne(1000, false);
					}
				}
				catch
				{
					// all errors get swallowed up here, so the PipeServer shouldn't ever crash
				}
			}
		}

		public void Stop()
		{
			this._listen = false;
			this.Mre.Set();
			try
			{
				// tell all of the PClientPipes to exit and kill any that don't...
				int[] handles = new int[this.Pipes.Keys.Count];
				this.Pipes.Keys.CopyTo(handles, 0);
								
				for (int i = 0; i < handles.Length; i++)
				{
					((ServerNamedPipe)this.Pipes[handles[i]]).Listen = false;
				}
				{
					// Three dummy connections per channel are made to release any server pipes
					// still blocked waiting for a client.
					int pipestocancel = (numChannels) * 3;
					for (int i = 0; i < pipestocancel; i++)
					{
						this.StopServerPipe();
					}
					this.Pipes.Clear();
					
					Mre.Close();
					Mre=null;
				}
			}
			catch
			{
			}
		}

		public void WakeUp()
		{
			if(Mre != null)
			{
				Mre.Set();
			}
		}

		/// <summary>
		/// Stops the server PClientPipe so that it doesn't get stuck.
		/// </summary>
		private void StopServerPipe()
		{
			try
			{
				//Dummy-Pipe, um ein stuck auf WaitForConnection zu beenden...
				ClientPipeConnection pipe = new ClientPipeConnection(this.PipeName);
				if (pipe.TryConnect())
				{
					pipe.Close();
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Removes the given PClientPipe from the list of pipes.  Any PClientPipe that is 
		/// removed from the list will be terminated.
		/// </summary>
		/// <param name="param">The PClientPipe to remove</param>
		public void RemoveServerChannel(object param)
		{
			// The parameter must be a boxed int handle. It decrements numChannels and wakes the
			// loop so it can add a pipe.
			int handle = (int)param;
			Interlocked.Decrement(ref numChannels);
			this.Pipes.Remove(handle);
			WakeUp();
		}
	}
}
