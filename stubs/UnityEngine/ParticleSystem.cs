// Stand-in for UnityEngine's ParticleSystem and its main module (Unity's API, plain .NET implementation: play state, time and settings are kept, no particles are drawn).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ParticleSystemCurveMode
	{
		Constant = 0,
		Curve = 1,
		TwoCurves = 2,
		TwoConstants = 3
	}

	public enum ParticleSystemGradientMode
	{
		Color = 0,
		Gradient = 1,
		TwoColors = 2,
		TwoGradients = 3,
		RandomColor = 4
	}

	public enum ParticleSystemStopBehavior
	{
		StopEmittingAndClear = 0,
		StopEmitting = 1
	}

	public enum ParticleSystemSimulationSpace
	{
		Local = 0,
		World = 1,
		Custom = 2
	}

	public sealed class ParticleSystem : Component
	{
		public struct MinMaxCurve
		{
			ParticleSystemCurveMode curveMode;
			float min;
			float max;
			float multiplier;

			public MinMaxCurve(float constant)
			{
				curveMode = ParticleSystemCurveMode.Constant;
				min = constant;
				max = constant;
				multiplier = 1f;
			}

			public MinMaxCurve(float min, float max)
			{
				curveMode = ParticleSystemCurveMode.TwoConstants;
				this.min = min;
				this.max = max;
				multiplier = 1f;
			}

			public ParticleSystemCurveMode mode
			{
				get { return curveMode; }
				set { curveMode = value; }
			}

			public float constant
			{
				get { return max; }
				set
				{
					min = value;
					max = value;
				}
			}

			public float constantMin
			{
				get { return min; }
				set { min = value; }
			}

			public float constantMax
			{
				get { return max; }
				set { max = value; }
			}

			public float curveMultiplier
			{
				get { return multiplier; }
				set { multiplier = value; }
			}

			/// <summary>The value at a point between the two constants (lerp 0 gives the minimum).</summary>
			public float Evaluate(float time, float lerpFactor)
			{
				// Curve and TwoCurves modes have no curves in this stub, so they give the maximum
				// constant whatever the time and curveMultiplier are, whereas Unity evaluates the
				// curves at that time.
				if (curveMode == ParticleSystemCurveMode.TwoConstants)
					return min + (max - min) * lerpFactor;
				return max;
			}

			public float Evaluate(float time)
			{
				return Evaluate(time, 1f);
			}

			public static implicit operator MinMaxCurve(float constant)
			{
				return new MinMaxCurve(constant);
			}
		}

		public struct MinMaxGradient
		{
			ParticleSystemGradientMode gradientMode;
			Color minColor;
			Color maxColor;

			public MinMaxGradient(Color color)
			{
				gradientMode = ParticleSystemGradientMode.Color;
				minColor = color;
				maxColor = color;
			}

			public MinMaxGradient(Color min, Color max)
			{
				gradientMode = ParticleSystemGradientMode.TwoColors;
				minColor = min;
				maxColor = max;
			}

			public ParticleSystemGradientMode mode
			{
				get { return gradientMode; }
				set { gradientMode = value; }
			}

			public Color color
			{
				get { return maxColor; }
				set
				{
					minColor = value;
					maxColor = value;
				}
			}

			public Color colorMin
			{
				get { return minColor; }
				set { minColor = value; }
			}

			public Color colorMax
			{
				get { return maxColor; }
				set { maxColor = value; }
			}

			public static implicit operator MinMaxGradient(Color color)
			{
				return new MinMaxGradient(color);
			}
		}

		/// <summary>The main settings; a view whose setters write through to the owning system, as in Unity.</summary>
		public struct MainModule
		{
			readonly ParticleSystem system;

			internal MainModule(ParticleSystem system)
			{
				this.system = system;
			}

			public float duration
			{
				get { return system.settings.duration; }
				// Setting the duration while the system plays is accepted without complaint in
				// this stub, whereas Unity reports an error for it.
				set { system.settings.duration = value; }
			}

			public bool loop
			{
				get { return system.settings.loop; }
				set { system.settings.loop = value; }
			}

			public bool playOnAwake
			{
				get { return system.settings.playOnAwake; }
				set { system.settings.playOnAwake = value; }
			}

			public MinMaxCurve startDelay
			{
				get { return system.settings.startDelay; }
				set { system.settings.startDelay = value; }
			}

			public MinMaxCurve startLifetime
			{
				get { return system.settings.startLifetime; }
				set { system.settings.startLifetime = value; }
			}

			public MinMaxCurve startSpeed
			{
				get { return system.settings.startSpeed; }
				set { system.settings.startSpeed = value; }
			}

			public MinMaxCurve startSize
			{
				get { return system.settings.startSize; }
				set { system.settings.startSize = value; }
			}

			public MinMaxCurve startRotation
			{
				get { return system.settings.startRotation; }
				set { system.settings.startRotation = value; }
			}

			public MinMaxGradient startColor
			{
				get { return system.settings.startColor; }
				set { system.settings.startColor = value; }
			}

			public MinMaxCurve gravityModifier
			{
				get { return system.settings.gravityModifier; }
				set { system.settings.gravityModifier = value; }
			}

			public ParticleSystemSimulationSpace simulationSpace
			{
				get { return system.settings.simulationSpace; }
				set { system.settings.simulationSpace = value; }
			}

			/// <summary>How fast the system's time runs relative to the game's time.</summary>
			public float simulationSpeed
			{
				get { return system.settings.simulationSpeed; }
				set
				{
					system.SettleTime();
					system.settings.simulationSpeed = value;
				}
			}

			public bool useUnscaledTime
			{
				get { return system.settings.useUnscaledTime; }
				set
				{
					system.SettleTime();
					system.settings.useUnscaledTime = value;
				}
			}

			public int maxParticles
			{
				get { return system.settings.maxParticles; }
				set { system.settings.maxParticles = value; }
			}
		}

		/// <summary>The emission settings; setters write through to the owning system.</summary>
		public struct EmissionModule
		{
			readonly ParticleSystem system;

			internal EmissionModule(ParticleSystem system)
			{
				this.system = system;
			}

			public bool enabled
			{
				get { return system.settings.emissionEnabled; }
				set { system.settings.emissionEnabled = value; }
			}

			public MinMaxCurve rateOverTime
			{
				get { return system.settings.rateOverTime; }
				set { system.settings.rateOverTime = value; }
			}

			public MinMaxCurve rateOverDistance
			{
				get { return system.settings.rateOverDistance; }
				set { system.settings.rateOverDistance = value; }
			}
		}

		/// <summary>The values the modules view; serializable, so Instantiate gives a clone its own copy.</summary>
		[System.Serializable]
		sealed class Settings
		{
			internal float duration = 5f;
			internal bool loop = true;
			internal bool playOnAwake = true;
			internal MinMaxCurve startDelay = 0f;
			internal MinMaxCurve startLifetime = 5f;
			internal MinMaxCurve startSpeed = 5f;
			internal MinMaxCurve startSize = 1f;
			internal MinMaxCurve startRotation = 0f;
			internal MinMaxGradient startColor = new Color(1f, 1f, 1f, 1f);
			internal MinMaxCurve gravityModifier = 0f;
			internal ParticleSystemSimulationSpace simulationSpace;
			internal float simulationSpeed = 1f;
			internal bool useUnscaledTime;
			internal int maxParticles = 1000;
			internal bool emissionEnabled = true;
			internal MinMaxCurve rateOverTime = 10f;
			internal MinMaxCurve rateOverDistance = 0f;
		}

		enum State
		{
			Stopped,
			Playing,
			Paused
		}

		Settings settings = new Settings();
		// The play state is not copied by Instantiate: a clone starts stopped.
		[System.NonSerialized]
		State state = State.Stopped;
		[System.NonSerialized]
		bool emitting;
		/// <summary>System time settled at the last change; while playing, game time since then is added.</summary>
		[System.NonSerialized]
		float settledTime;
		[System.NonSerialized]
		float settledAt;
		[System.NonSerialized]
		int emittedCount;

		public MainModule main
		{
			get { return new MainModule(this); }
		}

		public EmissionModule emission
		{
			get { return new EmissionModule(this); }
		}

		public uint randomSeed { get; set; }

		float Now
		{
			get { return settings.useUnscaledTime ? Time.unscaledTime : Time.time; }
		}

		/// <summary>Seconds of system time run since Play (not wrapped by the duration).</summary>
		float RunTime
		{
			get
			{
				if (state == State.Playing)
					return settledTime + (Now - settledAt) * settings.simulationSpeed;
				return settledTime;
			}
		}

		void SettleTime()
		{
			settledTime = RunTime;
			settledAt = Now;
		}

		/// <summary>A non-looping system ends its emission after its duration and its particles a lifetime later.</summary>
		void UpdateEnd()
		{
			if (state != State.Playing || settings.loop)
				return;
			float run = RunTime;
			// The end is reckoned from Play using only the duration and the largest start
			// lifetime, and startDelay is never waited for. Unity holds emission back by
			// startDelay and stops only when its last live particle dies.
			if (run >= settings.duration)
				emitting = false;
			if (run >= settings.duration + settings.startLifetime.constantMax)
			{
				state = State.Stopped;
				settledTime = 0f;
				emittedCount = 0;
			}
		}

		public bool isPlaying
		{
			get
			{
				UpdateEnd();
				return state == State.Playing;
			}
		}

		public bool isEmitting
		{
			get
			{
				UpdateEnd();
				return state == State.Playing && emitting;
			}
		}

		public bool isStopped
		{
			get
			{
				UpdateEnd();
				return state == State.Stopped;
			}
		}

		/// <summary>Playback position within the current cycle, in seconds.</summary>
		public float time
		{
			get
			{
				UpdateEnd();
				float run = RunTime;
				float duration = settings.duration;
				if (settings.loop && duration > 0f)
					return run % duration;
				return run < duration ? run : duration;
			}
			set
			{
				settledTime = value;
				settledAt = Now;
			}
		}

		/// <summary>Particles made by Emit and not cleared (no particles are simulated).</summary>
		public int particleCount
		{
			get
			{
				UpdateEnd();
				return emittedCount;
			}
		}

		List<ParticleSystem> Targets(bool withChildren)
		{
			List<ParticleSystem> targets = new List<ParticleSystem>();
			if (withChildren)
				targets.AddRange(GetComponentsInChildren<ParticleSystem>(true));
			if (!targets.Contains(this))
				targets.Insert(0, this);
			return targets;
		}

		public void Play()
		{
			Play(true);
		}

		public void Play(bool withChildren)
		{
			foreach (ParticleSystem system in Targets(withChildren))
				system.PlayOwn();
		}

		void PlayOwn()
		{
			UpdateEnd();
			if (state == State.Playing)
				return;
			if (state == State.Stopped)
				settledTime = 0f;
			settledAt = Now;
			state = State.Playing;
			emitting = true;
		}

		public void Stop()
		{
			Stop(true, ParticleSystemStopBehavior.StopEmitting);
		}

		public void Stop(bool withChildren)
		{
			Stop(withChildren, ParticleSystemStopBehavior.StopEmitting);
		}

		public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior)
		{
			foreach (ParticleSystem system in Targets(withChildren))
			{
				system.state = State.Stopped;
				system.emitting = false;
				system.settledTime = 0f;
				if (stopBehavior == ParticleSystemStopBehavior.StopEmittingAndClear)
					system.emittedCount = 0;
			}
		}

		public void Pause()
		{
			Pause(true);
		}

		public void Pause(bool withChildren)
		{
			foreach (ParticleSystem system in Targets(withChildren))
			{
				if (system.state == State.Playing)
				{
					system.SettleTime();
					system.state = State.Paused;
				}
			}
		}

		public void Clear()
		{
			Clear(true);
		}

		public void Clear(bool withChildren)
		{
			foreach (ParticleSystem system in Targets(withChildren))
				system.emittedCount = 0;
		}

		public void Emit(int count)
		{
			if (count <= 0)
				return;
			// Emitted particles never expire with their lifetime in this stub. The count falls
			// only through Clear, Stop with StopEmittingAndClear or the end of a non-looping run,
			// while Unity removes each particle when its lifetime runs out.
			emittedCount = System.Math.Min(emittedCount + count, settings.maxParticles);
		}

		public bool IsAlive()
		{
			return IsAlive(true);
		}

		public bool IsAlive(bool withChildren)
		{
			foreach (ParticleSystem system in Targets(withChildren))
			{
				if (!system.isStopped || system.emittedCount > 0)
					return true;
			}
			return false;
		}

		public void Simulate(float t)
		{
			Simulate(t, true, true);
		}

		public void Simulate(float t, bool withChildren)
		{
			Simulate(t, withChildren, true);
		}

		/// <summary>Runs the system to t seconds (from its start when restart) and leaves it paused there, as Unity does.</summary>
		public void Simulate(float t, bool withChildren, bool restart)
		{
			foreach (ParticleSystem system in Targets(withChildren))
			{
				float start = restart ? 0f : system.RunTime;
				system.state = State.Paused;
				system.emitting = true;
				system.settledTime = start + t;
				system.settledAt = system.Now;
			}
		}
	}
}
