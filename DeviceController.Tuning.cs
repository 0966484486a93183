/*
 * Runs closed-loop calibration routines that move two device codes, channelA and channelB, until a
 * measured peak frequency lies within a tolerance of a target, along with event plumbing,
 * serial-port helpers and plain accessors. Each tuning method logs a banner, stops or starts the
 * device, sends a sweep window centred on the target and usually waits until the reported bin
 * width confirms it. It then loops: read data, compute the deviation in Hz, and change a code and
 * push it with NotifyDeviceChanged. The step searches (TuneFrequency, AutoTuneLow,
 * AlignPrimaryTone) move a code by a fixed step per reading and stop at a sign change, while the
 * proportional searches (AdjustLevel, AlignReferenceLevel, AlignSecondaryTone) divide the
 * deviation by a Hz-per-code slope from ReadAveragedSample. Outcomes go out as OpResult, log lines
 * and the LogMessage and ErrorMessage events.
 */
using System;
using System.CodeDom.Compiler;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO.Ports;
using System.Management;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public sealed partial class DeviceController : IDisposable
{
	/// <summary>
	/// Step search. Without useSecondary it moves channelA: a negative deviation raises the code by
	/// step and a positive one lowers it. With useSecondary it moves channelB the opposite way,
	/// restores channelA to its starting value on each move, and replaces the target with
	/// GetTargetFrequency. The loop ends when the reading is within 2 kHz, when the sign flips
	/// after a move (the target was crossed), or when the 256/step budget runs out.
	/// </summary>
	public DeviceController.OpResult TuneFrequency(double targetFrequency, int span, byte step, int delaySeconds, out double offset, bool useSecondary)
	{
		this.LogStart();
		// Kept so that secondary mode can put channelA back after each channelB change.
		byte original = this.channelA;
		byte code = this.channelA;
		string message = "------ Start frequency alignment (" + span.ToString() + ")------";
		this.EmitLog(":" + message);
		this.SendStopCommand();
		if (useSecondary)
		{
			code = this.channelB;
			targetFrequency = this.GetTargetFrequency();
		}
		// span is in kHz and targetFrequency is in kHz; the window edges are in MHz. span/2 is
		// integer division. Example: target 540000 and span 112 give 539.944 to 540.056 MHz.
		double startFrequency = this.RoundMhz((targetFrequency - (double)(span / 2)) / 1000.0);
		double endFrequency = this.RoundMhz((targetFrequency + (double)(span / 2)) / 1000.0);
		Thread.Sleep(1000);
		// Without a confirmed sweep window the readings are not used; offset gets 100.0 because an
		// out parameter must be assigned before returning.
		if (!this.WaitForLock(startFrequency, endFrequency))
		{
			offset = 100.0;
			return DeviceController.OpResult.FAILED;
		}
		bool done = false;
		// Caps the number of readings, e.g. step 16 gives 16. A step of 0 throws
		// DivideByZeroException.
		int remaining = (int)(256 / step);
		short direction = 0;
		if (useSecondary)
		{
			// Secondary mode puts the device into sweep mode and restarts it before the first
			// reading, with short settling pauses.
			this.SetSweepMode();
			Thread.Sleep(200);
			this.SendStartCommand();
			Thread.Sleep(500);
		}
		do
		{
			Thread.Sleep(1000 * delaySeconds);
			string buffer;
			this.ProcessReceivedData(true, out buffer);
			this.OnReadingUpdated(null);
			// measuredFrequency is in MHz and the target in kHz, so both are scaled to Hz.
			// Example: 540.0035 MHz against 540000 kHz gives 3500 Hz, logged as 3.5 kHz.
			// Convert.ToInt32 rounds to the nearest integer and throws OverflowException outside
			// the int range.
			int deviation = Convert.ToInt32(this.measuredFrequency * 1000.0 * 1000.0 - targetFrequency * 1000.0);
			offset = (double)deviation / 1000.0;
			// Only a positive deviation above 500 kHz aborts; negative deviations of any size keep
			// the search going.
			if (deviation > 500000)
			{
				message = "Frequency alignment quit due to exceeded limit";
				this.Log(message, false);
				this.EmitError(message);
				return DeviceController.OpResult.FAILED;
			}
			message = "Alignment frequency offset=" + ((double)deviation / 1000.0).ToString() + " kHz (@0x" + this.channelA.ToString("X2");
			this.Log(string.Concat(new string[]
			{
				message,
				" sign=",
				direction.ToString(),
				" l=",
				remaining.ToString(),
				" d=",
				step.ToString(),
				" DDS=",
				this.averageOffset.ToString()
			}), true);
			this.EmitLog(message);
			// A tolerance of ±2000 Hz ends the search with success.
			if (Math.Abs(deviation) <= 2000)
			{
				done = true;
				direction = 0;
			}
			else if (deviation < 0)
			{
				// A positive direction means the previous move answered a positive deviation, so a
				// negative reading now means the target was crossed and the current code is kept.
				if ((int)direction > 0)
				{
					done = true;
				}
				else
				{
					direction = -1;
					if (!useSecondary)
					{
						// At the top code no further move is possible; setting remaining to 1 lets
						// the decrement at the loop end finish the loop.
						if (code == 255)
						{
							remaining = 1;
						}
						else
						{
							// Clamps instead of letting byte arithmetic wrap. Example: code 250
							// with step 16 becomes 255, not 10.
							if ((int)code + (int)step > 255)
							{
								code = byte.MaxValue;
							}
							else
							{
								code += step;
							}
							this.channelA = code;
							this.NotifyDeviceChanged();
						}
					}
					else if (code == 0)
					{
						remaining = 1;
					}
					else
					{
						if ((int)code - (int)step < 0)
						{
							code = 0;
						}
						else
						{
							code -= step;
						}
						this.channelB = code;
						// channelA is reset on every move so that only channelB differs from the
						// starting state.
						this.channelA = original;
						this.NotifyDeviceChanged();
					}
				}
			}
			else if ((int)direction < 0)
			{
				done = true;
			}
			else
			{
				direction = 1;
				if (!useSecondary)
				{
					if (code == 0)
					{
						remaining = 1;
					}
					else
					{
						if ((int)code - (int)step < 0)
						{
							code = 0;
						}
						else
						{
							code -= step;
						}
						this.channelA = code;
						this.NotifyDeviceChanged();
					}
				}
				else if (code == 255)
				{
					remaining = 1;
				}
				else
				{
					if ((int)code + (int)step > 255)
					{
						code = byte.MaxValue;
					}
					else
					{
						code += step;
					}
					this.channelB = code;
					this.channelA = original;
					this.NotifyDeviceChanged();
				}
			}
			remaining--;
		}
		while (!done && remaining > 0);
		DeviceController.OpResult result = DeviceController.OpResult.OK;
		// A final code of exactly 0 or 255 is reported as FAILED even if the search converged. In
		// secondary mode the channelB value is checked against 255 as well.
		if (!this.CheckCodeLimit(code, false))
		{
			result = DeviceController.OpResult.FAILED;
		}
		else
		{
			// NO_ACCURATE means the budget ran out or a limit was hit before the tolerance or a
			// sign change was reached.
			result = (done ? DeviceController.OpResult.OK : DeviceController.OpResult.NO_ACCURATE);
		}
		this.ReportResult(this.measuredFrequency, result);
		return result;
	}

	/// <summary>
	/// Proportional search on level, which is passed by ref so the caller's field changes directly.
	/// Each pass takes a three-reading peak from ReadAveragedSample, turns the deviation into a
	/// code delta using the returned Hz-per-code slope, and applies it. With remaining starting at
	/// 2, at most two corrections are made. In primary mode a positive deviation lowers level;
	/// secondary mode inverts that.
	/// </summary>
	public DeviceController.OpResult AdjustLevel(double targetFrequency, int span, out double offset, ref byte level, bool useSecondary)
	{
		DeviceController.OpResult result = DeviceController.OpResult.OK;
		this.Log("====== Find TX sweep voltage ======", true);
		string message = "------ Find TX sweep voltage (" + span.ToString() + ")------";
		this.EmitLog(":" + message);
		this.SendStopCommand();
		Thread.Sleep(1000);
		if (useSecondary)
		{
			targetFrequency = this.GetTargetFrequency();
		}
		double startFrequency = this.RoundMhz((targetFrequency - (double)(span / 2)) / 1000.0);
		double endFrequency = this.RoundMhz((targetFrequency + (double)(span / 2)) / 1000.0);
		this.Log(string.Concat(new string[]
		{
			message,
			" f=",
			targetFrequency.ToString(),
			" kHz"
		}), true);
		if (!this.WaitForLock(startFrequency, endFrequency))
		{
			offset = 100.0;
			return DeviceController.OpResult.FAILED;
		}
		bool done = false;
		byte appliedLevel = 0;
		int remaining = 2;
		bool firstPass = true;
		double measured = 0.0;
		// Tolerance in Hz: stepSize scaled by 1,000,000 and doubled, e.g. stepSize 0.001 gives
		// 2000 Hz.
		double threshold = this.stepSize * 1000.0 * 1000.0 * 2.0;
		this.Log("Frequency deviation error threshold=" + (threshold / 1000.0).ToString("0.0") + " kHz", false);
		int deviation = 0;
		if (useSecondary)
		{
			this.SetSweepMode();
			Thread.Sleep(200);
			this.SendStartCommand();
			Thread.Sleep(500);
		}
		this.Log("Setting initial voltage:" + level.ToString("X2"), true);
		do
		{
			this.ReportStep(remaining);
			string buffer = string.Empty;
			if (!firstPass)
			{
				this.SendStopCommand();
				Thread.Sleep(10);
				for (short retries = 30; appliedLevel != level && (int)retries > 0; retries -= 1)
				{
					this.ProcessReceivedData(true, out buffer);
					Thread.Sleep(100);
				}
				if (appliedLevel != level)
				{
					this.Log("Stop frequency alignment due to incontrollabe microcontroller", true);
					offset = 100.0;
					return DeviceController.OpResult.FAILED;
				}
			}
			firstPass = false;
			int codeStep = 0;
			// tuneMode true makes ReadAveragedSample pick the slope from MapCodeUpper or
			// MapCodeMiddle, depending on span.
			if (!this.ReadAveragedSample(targetFrequency, span, level, out measured, out deviation, out codeStep, true, false))
			{
				offset = 100.0;
				return DeviceController.OpResult.FAILED;
			}
			offset = (double)deviation / 1000.0;
			bool positive = deviation > 0;
			if (Math.Abs(deviation) <= threshold)
			{
				done = true;
				result = DeviceController.OpResult.OK;
			}
			else
			{
				// Codes needed = deviation ÷ Hz per code, rounded and capped at 255. Example:
				// 12000 Hz with codeStep 743 gives 16.15, so 16.
				byte delta = (byte)Math.Min(255.0, Math.Round((double)Math.Abs(deviation) / (double)codeStep));
				if (useSecondary)
				{
					// In secondary mode the code moves frequency the other way, so the correction
					// direction is flipped.
					positive = !positive;
				}
				if (positive)
				{
					// Clamps at 0 rather than wrapping the byte, and logs that the limit was
					// reached.
					if ((int)level - (int)delta < 0)
					{
						level = 0;
						this.Log("Alignment reach low voltage limit 0x00", true);
					}
					else
					{
						level -= delta;
					}
				}
				else if ((int)level + (int)delta > 255)
				{
					level = byte.MaxValue;
					this.Log("Alignment reach high voltage limit 0xFF", true);
				}
				else
				{
					level += delta;
				}
				appliedLevel = level;
				this.NotifyDeviceChanged();
				Thread.Sleep(50);
				remaining--;
			}
		}
		while (!done && remaining > 0);
		// Primary mode only: a level with bit 7 clear (e.g. 0x7F) is logged as a warning, while
		// 0x80 and above pass. The result is not affected.
		if (!useSecondary && (level & 128) >> 7 != 1)
		{
			this.Log("Warning! Aligned vTune=" + level.ToString("X2") + " out of range in slave mode (11xxxxxx) since high bits are added to provide 64 range", true);
		}
		if (!this.CheckCodeLimit(level, false))
		{
			result = DeviceController.OpResult.FAILED;
		}
		else if (!done || remaining == 0)
		{
			this.Log("Frequency alignment did not converge after more than 3 iterations", true);
			result = DeviceController.OpResult.NO_ACCURATE;
		}
		this.ReportResult(measured, result);
		return result;
	}

	/// <summary>
	/// Passes the channelB field by ref, so the search updates it in place.
	/// </summary>
	public DeviceController.OpResult TuneSecondaryLevel(double targetFrequency, int span, out double offset)
	{
		this.Log("===== Find TX RFGain =====", true);
		return this.AdjustLevel(targetFrequency, span, out offset, ref this.channelB, true);
	}

	/// <summary>
	/// Same as the secondary variant but tunes channelA in primary mode.
	/// </summary>
	public DeviceController.OpResult TunePrimaryLevel(double targetFrequency, int span, out double offset)
	{
		return this.AdjustLevel(targetFrequency, span, out offset, ref this.channelA, false);
	}

	/// <summary>
	/// Step search on channelB by one code per reading within 0..31, at a fixed 540000 kHz target.
	/// A negative deviation lowers channelB and a positive one raises it. The sweep is sent without
	/// waiting for confirmation, the budget is 32 readings, and no boundary check is made on the
	/// result.
	/// </summary>
	public DeviceController.OpResult AutoTuneLow(int span, int delaySeconds)
	{
		this.LogStart();
		string text = "------ Find TX RFGain (" + span.ToString() + ")------";
		this.EmitLog(":" + text);
		this.SendStopCommand();
		double targetFrequency = 540000.0;
		double startFrequency = this.RoundMhz((targetFrequency - (double)(span / 2)) / 1000.0);
		double endFrequency = this.RoundMhz((targetFrequency + (double)(span / 2)) / 1000.0);
		this.Log(text + " f=" + targetFrequency.ToString() + " kHz", true);
		Thread.Sleep(1000);
		this.SendSweepCommand(startFrequency, endFrequency, -10.0, -120.0, 0.0, 500);
		bool done = false;
		int remaining = 32;
		short direction = 0;
		do
		{
			Thread.Sleep(1000 * delaySeconds);
			string buffer;
			this.ProcessReceivedData(true, out buffer);
			this.OnReadingUpdated(null);
			int deviation = Convert.ToInt32(this.measuredFrequency * 1000.0 * 1000.0 - targetFrequency * 1000.0);
			// Only a positive deviation above 100 kHz aborts.
			if (deviation > 100000)
			{
				text = "Frequency serach quit due to exceeded limit";
				this.Log(text, false);
				this.EmitError(text);
				return DeviceController.OpResult.FAILED;
			}
			text = "Alignment frequency offset=" + ((double)deviation / 1000.0).ToString() + " kHz (@0x" + this.channelB.ToString("X2");
			this.Log(string.Concat(new string[]
			{
				text,
				" sign=",
				direction.ToString(),
				" l=",
				remaining.ToString(),
				" DDS=",
				this.averageOffset.ToString()
			}), true);
			this.EmitLog(text);
			if (Math.Abs(deviation) <= 2000)
			{
				done = true;
				direction = 0;
			}
			else if (deviation < 0)
			{
				if ((int)direction > 0)
				{
					done = true;
				}
				else
				{
					direction = -1;
					if (this.channelB == 0)
					{
						remaining = 1;
					}
					else
					{
						this.channelB -= 1;
						this.NotifyDeviceChanged();
					}
				}
			}
			else if ((int)direction < 0)
			{
				done = true;
			}
			else
			{
				direction = 1;
				// 31 is the top of this routine's channelB range, so the search stops there
				// instead of going higher.
				if (this.channelB == 31)
				{
					remaining = 1;
				}
				else
				{
					this.channelB += 1;
					this.NotifyDeviceChanged();
				}
			}
			remaining--;
		}
		while (!done && remaining > 0);
		this.ReportResult(this.measuredFrequency, done ? DeviceController.OpResult.OK : DeviceController.OpResult.NO_ACCURATE);
		if (done)
		{
			return DeviceController.OpResult.OK;
		}
		return DeviceController.OpResult.NO_ACCURATE;
	}

	/// <summary>
	/// Proportional search on channelB within 0..31, with span fixed at 112 kHz around 540000 kHz,
	/// a fixed 5000 Hz tolerance and a fixed slope of 914 Hz per code from referenceMode. A
	/// positive deviation raises channelB. Example: 9140 Hz gives a delta of 10.
	/// </summary>
	public DeviceController.OpResult AlignReferenceLevel()
	{
		byte delta = 1;
		DeviceController.OpResult result = DeviceController.OpResult.OK;
		int span = 112;
		this.Log("===== Starting calibration: find RFGain for 112 range =====", true);
		string message = "------ Find TX RFGain (" + span.ToString() + ")------";
		this.EmitLog(":" + message);
		this.SendStopCommand();
		double targetFrequency = 540000.0;
		double startFrequency = this.RoundMhz((targetFrequency - (double)(span / 2)) / 1000.0);
		double endFrequency = this.RoundMhz((targetFrequency + (double)(span / 2)) / 1000.0);
		this.Log(message + " f=" + targetFrequency.ToString() + " kHz", true);
		Thread.Sleep(1000);
		if (!this.WaitForLock(startFrequency, endFrequency))
		{
			return DeviceController.OpResult.FAILED;
		}
		bool done = false;
		byte remaining = 2;
		double measured = 0.0;
		int deviation = 0;
		int codeStep = 1000;
		double threshold = 5000.0;
		this.Log("Frequency deviation error threshold=" + (threshold / 1000.0).ToString("0.0") + " kHz", false);
		do
		{
			this.ReportStep((int)remaining);
			if (!this.ReadAveragedSample(targetFrequency, span, this.channelB, out measured, out deviation, out codeStep, false, true))
			{
				return DeviceController.OpResult.FAILED;
			}
			bool positive = deviation > 0;
			if (Math.Abs(deviation) <= threshold)
			{
				done = true;
			}
			else
			{
				delta = (byte)Math.Min(255.0, Math.Round((double)Math.Abs(deviation) / (double)codeStep));
				if (positive)
				{
					if ((int)this.channelB + (int)delta > 31)
					{
						this.channelB = 31;
						this.Log("Alignment reach high limit 0x1F", true);
					}
					else
					{
						this.channelB += delta;
					}
				}
				else if ((int)this.channelB - (int)delta < 0)
				{
					this.channelB = 0;
					this.Log("Alignment reach low limit 0x00", true);
				}
				else
				{
					this.channelB -= delta;
				}
				this.NotifyDeviceChanged();
				Thread.Sleep(50);
				remaining -= 1;
			}
		}
		while (!done && (int)remaining > 0);
		// Unlike AlignSecondaryTone, there is no boundary check here, so only convergence decides
		// between OK and NO_ACCURATE.
		if (!done || (int)remaining == 0)
		{
			this.Log("Frequency alignment did not converge after 3 iterations, the value is the best result", true);
			result = DeviceController.OpResult.NO_ACCURATE;
		}
		this.ReportResult(measured, result);
		return result;
	}

	/// <summary>
	/// Step search like AutoTuneLow, but the target comes from GetTargetFrequency, the range and
	/// budget are 127, and the device is started rather than stopped. Per-reading lines go only to
	/// Log, not to the LogMessage event. At the end, CheckCodeLimit in narrow mode turns a code of
	/// 0 or 127 into FAILED.
	/// </summary>
	public DeviceController.OpResult AlignPrimaryTone(int span, int delaySeconds)
	{
		this.LogStart();
		this.Log("====== Find TX RFGain for 127 ======", true);
		string text = "------ Find TX RFGain (" + span.ToString() + ")------";
		this.EmitLog(":" + text);
		this.SendStartCommand();
		double targetFrequency = this.GetTargetFrequency();
		double startFrequency = this.RoundMhz((targetFrequency - (double)(span / 2)) / 1000.0);
		double endFrequency = this.RoundMhz((targetFrequency + (double)(span / 2)) / 1000.0);
		this.Log(text + " f=" + targetFrequency.ToString() + " kHz", true);
		Thread.Sleep(1000);
		this.SendSweepCommand(startFrequency, endFrequency, -10.0, -120.0, 0.0, 500);
		bool done = false;
		int remaining = 127;
		short direction = 0;
		do
		{
			Thread.Sleep(1000 * delaySeconds);
			string buffer;
			this.ProcessReceivedData(true, out buffer);
			this.OnReadingUpdated(null);
			int deviation = Convert.ToInt32(this.measuredFrequency * 1000.0 * 1000.0 - targetFrequency * 1000.0);
			if (deviation > 100000)
			{
				text = "Frequency search quit due to exceeded limit";
				this.Log(text, false);
				this.EmitError(text);
				return DeviceController.OpResult.FAILED;
			}
			text = "Alignment frequency offset=" + ((double)deviation / 1000.0).ToString() + " kHz (@0x" + this.channelB.ToString("X2");
			this.Log(string.Concat(new string[]
			{
				text,
				" sign=",
				direction.ToString(),
				" l=",
				remaining.ToString(),
				" DDS=",
				this.averageOffset.ToString()
			}), true);
			if (Math.Abs(deviation) <= 2000)
			{
				done = true;
				direction = 0;
			}
			else if (deviation < 0)
			{
				if ((int)direction > 0)
				{
					done = true;
				}
				else
				{
					direction = -1;
					if (this.channelB == 0)
					{
						remaining = 1;
					}
					else
					{
						this.channelB -= 1;
						this.NotifyDeviceChanged();
					}
				}
			}
			else if ((int)direction < 0)
			{
				done = true;
			}
			else
			{
				direction = 1;
				if (this.channelB == 127)
				{
					remaining = 1;
				}
				else
				{
					this.channelB += 1;
					this.NotifyDeviceChanged();
				}
			}
			remaining--;
		}
		while (!done && remaining > 0);
		DeviceController.OpResult result = DeviceController.OpResult.OK;
		if (!this.CheckCodeLimit(this.channelB, true))
		{
			result = DeviceController.OpResult.FAILED;
		}
		else
		{
			result = (done ? DeviceController.OpResult.OK : DeviceController.OpResult.NO_ACCURATE);
		}
		this.ReportResult(this.measuredFrequency, result);
		return result;
	}

	/// <summary>
	/// Proportional search on channelB within 0..127, using a stepSize-based tolerance.
	/// ReadAveragedSample supplies the slope from MapCodeWide when span is 300 and from
	/// MapCodeLower otherwise. A positive deviation raises channelB, and a result at 0 or 127 is
	/// FAILED.
	/// </summary>
	public DeviceController.OpResult AlignSecondaryTone(int span)
	{
		int codeStep = 1000;
		DeviceController.OpResult result = DeviceController.OpResult.OK;
		this.Log("===== Find TX RFGain for 127 range =====", true);
		string text = "------ Find TX RFGain (" + span.ToString() + ")------";
		this.EmitLog(":" + text);
		this.SendStartCommand();
		double targetFrequency = this.GetTargetFrequency();
		double startFrequency = this.RoundMhz((targetFrequency - (double)(span / 2)) / 1000.0);
		double endFrequency = this.RoundMhz((targetFrequency + (double)(span / 2)) / 1000.0);
		this.Log(text + " f=" + targetFrequency.ToString() + " kHz", true);
		Thread.Sleep(1000);
		if (!this.WaitForLock(startFrequency, endFrequency))
		{
			return DeviceController.OpResult.FAILED;
		}
		bool done = false;
		byte remaining = 2;
		double measured = 0.0;
		int deviation = 0;
		double threshold = this.stepSize * 1000.0 * 1000.0 * 2.0;
		this.Log("Frequency deviation error threshold=" + (threshold / 1000.0).ToString("0.0") + " kHz", false);
		do
		{
			this.ReportStep((int)remaining);
			if (!this.ReadAveragedSample(targetFrequency, span, this.channelB, out measured, out deviation, out codeStep, false, false))
			{
				return DeviceController.OpResult.FAILED;
			}
			bool positive = deviation > 0;
			if (Math.Abs(deviation) <= threshold)
			{
				done = true;
			}
			else
			{
				byte delta = (byte)Math.Min(255.0, Math.Round((double)Math.Abs(deviation) / (double)codeStep));
				if (positive)
				{
					if ((int)this.channelB + (int)delta > 127)
					{
						this.channelB = 127;
						this.Log("Alignment reach high limit 0x7F", true);
					}
					else
					{
						this.channelB += delta;
					}
				}
				else if ((int)this.channelB - (int)delta < 0)
				{
					this.channelB = 0;
					this.Log("Alignment reach low limit 0x00", true);
				}
				else
				{
					this.channelB -= delta;
				}
				this.NotifyDeviceChanged();
				Thread.Sleep(50);
				remaining -= 1;
			}
		}
		while (!done && (int)remaining > 0);
		if (!this.CheckCodeLimit(this.channelB, true))
		{
			result = DeviceController.OpResult.FAILED;
		}
		else if (!done || (int)remaining == 0)
		{
			this.Log("Frequency alignment did not converge after 3 iterations, the value is the best result", true);
			result = DeviceController.OpResult.NO_ACCURATE;
		}
		this.ReportResult(measured, result);
		return result;
	}

	private void ReportStep(int remaining)
	{
		// Converts the countdown into a pass number: remaining 2 logs pass 1 and remaining 1 logs
		// pass 2.
		this.Log("----- Starting iteration " + (2 - remaining + 1).ToString(), true);
	}

	private void ReportResult(double frequency, DeviceController.OpResult result)
	{
		// Logs both codes in hex whichever one was tuned, so the log always shows the full device
		// state.
		string text = "Results> " + result.ToString() + ", DDS=" + this.channelA.ToString("X2") + ", DACLVL=" + this.channelB.ToString("X2") + " freq=" + frequency.ToString("0.0") + " kHz";
		this.Log(text, true);
	}

	private void LogStart()
	{
		this.Log("********************** Frequency alignment started **********************", true);
	}

	private double GetTargetFrequency()
	{
		double frequency = 560000.0;
		// Devices reporting firmware 3.33 or later use 525000 kHz; the others use 560000 kHz.
		if (this.IsFirmwareAtLeast(3.33))
		{
			frequency = 525000.0;
		}
		return frequency;
	}

	/// <summary>
	/// Resets synchronisation, waits for at least three captured sweeps and takes their per-point
	/// maximum, then reads the peak frequency and amplitude. It reports the deviation in Hz and a
	/// Hz-per-code slope chosen by mode and span. It returns false on timeout, exception, a
	/// deviation beyond 500 kHz or an amplitude below the mode's minimum.
	/// </summary>
	private bool ReadAveragedSample(double targetFrequency, int span, byte code, out double frequency, out int deviation, out int codeStep, bool tuneMode, bool referenceMode)
	{
		bool result = true;
		string buffer = string.Empty;
		// The out parameters get placeholder values first so they are assigned on every early
		// return.
		frequency = -120.0;
		deviation = 300;
		codeStep = 1000;
		try
		{
			this.ResetSync(true);
			// Polls up to 300 times with 10 ms pauses, roughly three seconds plus processing time.
			int retries = 300;
			while (this.ResultLog.GetNextVersion() < 3u && retries > 0)
			{
				this.ProcessReceivedData(true, out buffer);
				Thread.Sleep(10);
				retries--;
			}
			if (retries <= 0)
			{
				this.Log("Capture data timeout while acquiring center frequency readings", true);
				return false;
			}
			// Uses the three most recent versions; for example, a next version of 7 covers
			// versions 4 to 6.
			Sample sample = this.ResultLog.MaxOver(this.ResultLog.GetNextVersion() - 3u, this.ResultLog.GetNextVersion() - 1u);
			ushort peakIndex = sample.FindMaxIndex();
			frequency = sample.GetFrequencyMhz(peakIndex);
			deviation = Convert.ToInt32(frequency * 1000.0 * 1000.0 - targetFrequency * 1000.0);
			int absoluteDeviation = Math.Abs(deviation);
			double amplitude = sample.GetAmplitude(peakIndex);
			double minAmplitude = -60.0;
			if (tuneMode)
			{
				// In tune mode the amplitude floor drops from -60 to -110 for every model except
				// the one named here.
				if (this.DetectedModel != DeviceController.DeviceModel.MODEL_WSUB1G_PLUS)
				{
					minAmplitude = -110.0;
				}
				if (span == 600)
				{
					codeStep = this.MapCodeUpper((double)deviation / 1000.0);
				}
				else
				{
					codeStep = this.MapCodeMiddle((double)deviation / 1000.0);
				}
			}
			else if (referenceMode)
			{
				codeStep = 914;
			}
			else if (span == 300)
			{
				codeStep = this.MapCodeWide((double)deviation / 1000.0);
			}
			else
			{
				codeStep = this.MapCodeLower((double)deviation / 1000.0);
			}
			this.Log(string.Concat(new string[]
			{
				"Detected offset=",
				((double)deviation / 1000.0).ToString(),
				" kHz (",
				code.ToString("X2"),
				") DDS=",
				codeStep.ToString(),
				" Step=",
				this.ResultLog.GetNextVersion().ToString(),
				" Amp=",
				amplitude.ToString("F1"),
				" Frq=",
				frequency.ToString("F3"),
				" kHz"
			}), true);
			// Both out-of-range deviation and weak amplitude fail the sample. The out values are
			// still filled, but callers do not use them after a false result.
			if (absoluteDeviation > 500000 || amplitude < minAmplitude)
			{
				string detail = "frq:" + (targetFrequency / 1000.0).ToString("F3") + " Mhz  OUT of range in RFgen table (1M)";
				this.Log("Calibration failed, signal out of range> " + detail, false);
				this.EmitError(detail);
				result = false;
			}
			if (result)
			{
				this.EmitLog("Frequency:" + ((double)deviation / 1000.0).ToString() + " kHz (DDS " + code.ToString("X2"));
			}
		}
		catch (Exception ex)
		{
			this.Log("Calibration failed with exception> " + ex.ToString(), false);
			result = false;
		}
		return result;
	}

	/// <summary>
	/// Piecewise slope lookup keyed by offset in kHz. Each band includes its lower edge, so exactly
	/// 0 gives 743 and -10 gives 1181.
	/// </summary>
	private int MapCodeUpper(double offset)
	{
		int result = 0;
		if (offset < -35.0)
		{
			result = 1420;
		}
		else if (offset < 0.0)
		{
			result = 1181;
		}
		else if (offset < 35.0)
		{
			result = 743;
		}
		else if (offset < 45.0)
		{
			result = 716;
		}
		else
		{
			result = 714;
		}
		return result;
	}

	/// <summary>
	/// Same pattern with six bands. Offset 20 falls in the 16..33 band and gives 787; exactly -15
	/// gives 1009.
	/// </summary>
	private int MapCodeMiddle(double offset)
	{
		int result = 0;
		if (offset < -43.0)
		{
			result = 1214;
		}
		else if (offset < -15.0)
		{
			result = 1190;
		}
		else if (offset < 0.0)
		{
			result = 1009;
		}
		else if (offset < 16.0)
		{
			result = 785;
		}
		else if (offset < 33.0)
		{
			result = 787;
		}
		else
		{
			result = 645;
		}
		return result;
	}

	/// <summary>
	/// Uses strict greater-than tests from the top down, so exactly 23 gives 573 and exactly 0
	/// gives 454.
	/// </summary>
	private int MapCodeLower(double offset)
	{
		int result = 0;
		if (offset > 23.0)
		{
			result = 781;
		}
		else if (offset > 0.0)
		{
			result = 573;
		}
		else if (offset > -11.0)
		{
			result = 454;
		}
		else
		{
			result = 399;
		}
		return result;
	}

	/// <summary>
	/// Same descending pattern: exactly 0 gives 512, and anything at or below -7 gives 677.
	/// </summary>
	private int MapCodeWide(double offset)
	{
		int result = 0;
		if (offset > 25.0)
		{
			result = 795;
		}
		else if (offset > 0.0)
		{
			result = 592;
		}
		else if (offset > -7.0)
		{
			result = 512;
		}
		else
		{
			result = 677;
		}
		return result;
	}

	private double RoundMhz(double value)
	{
		// Rounds to three decimals through an int. Example: 539.9444 becomes 539.944. value×1000
		// must fit in an int.
		return (double)((int)Math.Round(value * 1000.0)) / 1000.0;
	}

	private bool CheckCodeLimit(byte code, bool narrowRange)
	{
		bool result = true;
		byte upperLimit = byte.MaxValue;
		if (narrowRange)
		{
			upperLimit = 127;
		}
		// Only the exact bounds are rejected: in narrow mode a code of 200 passes because just 0
		// and 127 are tested.
		if ((int)code == (int)upperLimit || (int)code == 0)
		{
			result = false;
			string text = "Terminating calibration at boundaries with DDSval=" + code.ToString("X2");
			this.Log(text, true);
			this.EmitError(text);
		}
		return result;
	}

	/// <summary>
	/// Returns the device to baseline settings, sending each command only when the current state
	/// differs and pausing 50 ms after each one. It then sets model-dependent default codes, pushes
	/// them, waits 500 ms and drains incoming data so later reads start from the new state.
	/// </summary>
	public void ResetToDefaults()
	{
		if (this.correction != 0.0)
		{
			this.correction = 0.0;
		}
		// A stepIndex of 112 or higher is brought back down by sending resolution 112.
		if (this.stepIndex > 111)
		{
			this.SendNewResolution(112);
			Thread.Sleep(50);
		}
		if (this.channelMode != DeviceController.ChannelMode.RBW_Auto)
		{
			this.SendResume();
			Thread.Sleep(50);
		}
		if (this.channel != DeviceController.ChannelId.DSP_FAST)
		{
			this.SelectChannel(DeviceController.ChannelId.DSP_FAST);
			Thread.Sleep(50);
		}
		if ((double)this.offsetValue != 0.0)
		{
			this.SendByteLevel(0.0);
			Thread.Sleep(50);
		}
		if (this.ConnectionMode != DeviceController.ConnectionKind.Direct)
		{
			this.SetGainSetting(DeviceController.ConnectionKind.Direct);
			Thread.Sleep(50);
		}
		// The default channelB for this model also depends on IsConnected2.
		if (this.DetectedModel == DeviceController.DeviceModel.MODEL_WSUB1G_PLUS)
		{
			this.channelA = 175;
			if (this.IsConnected2())
			{
				this.channelB = 69;
			}
			else
			{
				this.channelB = 101;
			}
		}
		else
		{
			this.channelA = 181;
			this.channelB = 0;
		}
		this.NotifyDeviceChanged();
		Thread.Sleep(500);
		string text = string.Empty;
		this.ProcessReceivedData(true, out text);
	}

	public void FinishLog()
	{
		if (this.IsAlternateProtocol)
		{
			DateTime now = DateTime.Now;
			// Builds "SQ" plus a two-digit year, month, day, hour, minute and second from local
			// time, each zero-padded.
			string stamp = "SQ" + (now.Year - 2000).ToString("00") + now.Month.ToString("00") + now.Day.ToString("00") + now.Hour.ToString("00") + now.Minute.ToString("00") + now.Second.ToString("00");
			this.NotifyHost(50, stamp);
		}
		// A one-second pause comes before NotifyDataReady whether or not the stamp was sent.
		Thread.Sleep(1000);
		this.NotifyDataReady();
	}

	/// <summary>
	/// Sends the sweep window, then polls up to 100 times with 100 ms pauses until GetBinWidth is
	/// within 0.005 of end minus start. Example: 539.944 to 540.056 expects 0.112. An empty log
	/// event every tenth attempt serves as a progress tick.
	/// </summary>
	private bool WaitForLock(double startFrequency, double endFrequency)
	{
		this.ResetSync(true);
		Thread.Sleep(100);
		this.SendSweepCommand(startFrequency, endFrequency, -10.0, -120.0, 0.0, 500);
		bool locked = false;
		string buffer = string.Empty;
		double span = 0.0;
		double expectedSpan = endFrequency - startFrequency;
		for (int attempt = 0; attempt < 100 && !locked; attempt++)
		{
			if (attempt % 10 == 0)
			{
				this.EmitLog(string.Empty);
			}
			this.ProcessReceivedData(true, out buffer);
			span = this.GetBinWidth();
			if (Math.Abs(span - expectedSpan) < 0.005)
			{
				locked = true;
			}
			if (!locked)
			{
				Thread.Sleep(100);
			}
		}
		if (!locked)
		{
			this.Log("Sweep configuration not confirmed, span=" + span.ToString("0.0") + " expected=" + expectedSpan.ToString("0.0"), true);
		}
		return locked;
	}

	/// <summary>
	/// Lock-free add: the handler is combined with the field value read before the swap, and the
	/// loop retries if another thread changed the field between the read and the CompareExchange.
	/// The other subscribe and unsubscribe methods use the same pattern.
	/// </summary>
	public void SubscribeLogMessage(EventHandler handler)
	{
		EventHandler current = this.LogMessage;
		EventHandler previous;
		do
		{
			previous = current;
			EventHandler combined = (EventHandler)Delegate.Combine(previous, handler);
			current = Interlocked.CompareExchange<EventHandler>(ref this.LogMessage, combined, previous);
		}
		while (current != previous);
	}

	public void UnsubscribeLogMessage(EventHandler handler)
	{
		EventHandler current = this.LogMessage;
		EventHandler previous;
		do
		{
			previous = current;
			EventHandler reduced = (EventHandler)Delegate.Remove(previous, handler);
			current = Interlocked.CompareExchange<EventHandler>(ref this.LogMessage, reduced, previous);
		}
		while (current != previous);
	}

	private void OnLogMessage(TextEventArgs e)
	{
		if (this.LogMessage != null)
		{
			// Raised with this controller as the sender.
			this.LogMessage(this, e);
		}
	}

	private void EmitLog(string text)
	{
		this.OnLogMessage(new TextEventArgs(text));
	}

	public void SubscribeErrorMessage(EventHandler handler)
	{
		EventHandler current = this.ErrorMessage;
		EventHandler previous;
		do
		{
			previous = current;
			EventHandler combined = (EventHandler)Delegate.Combine(previous, handler);
			current = Interlocked.CompareExchange<EventHandler>(ref this.ErrorMessage, combined, previous);
		}
		while (current != previous);
	}

	public void UnsubscribeErrorMessage(EventHandler handler)
	{
		EventHandler current = this.ErrorMessage;
		EventHandler previous;
		do
		{
			previous = current;
			EventHandler reduced = (EventHandler)Delegate.Remove(previous, handler);
			current = Interlocked.CompareExchange<EventHandler>(ref this.ErrorMessage, reduced, previous);
		}
		while (current != previous);
	}

	private void OnErrorMessage(TextEventArgs e)
	{
		if (this.ErrorMessage != null)
		{
			this.ErrorMessage(this, e);
		}
	}

	private void EmitError(string text)
	{
		this.OnErrorMessage(new TextEventArgs(text));
	}

	public void SubscribeReadingUpdated(EventHandler handler)
	{
		EventHandler current = this.ReadingUpdated;
		EventHandler previous;
		do
		{
			previous = current;
			EventHandler combined = (EventHandler)Delegate.Combine(previous, handler);
			current = Interlocked.CompareExchange<EventHandler>(ref this.ReadingUpdated, combined, previous);
		}
		while (current != previous);
	}

	public void UnsubscribeReadingUpdated(EventHandler handler)
	{
		EventHandler current = this.ReadingUpdated;
		EventHandler previous;
		do
		{
			previous = current;
			EventHandler reduced = (EventHandler)Delegate.Remove(previous, handler);
			current = Interlocked.CompareExchange<EventHandler>(ref this.ReadingUpdated, reduced, previous);
		}
		while (current != previous);
	}

	private void OnReadingUpdated(EventArgs e)
	{
		if (this.ReadingUpdated != null)
		{
			this.ReadingUpdated(this, e);
		}
	}

	public string GetDeviceName()
	{
		// Returns empty when there is no status text or the port is closed, so a stale label is
		// not shown.
		if (string.IsNullOrEmpty(this.StatusText) || !this.IsPortOpen)
		{
			return string.Empty;
		}
		return this.label;
	}

	public void SetLabel2(string value)
	{
		this.label = value;
	}

	public bool IsValidSerial()
	{
		// Requires exactly 16 characters and a fixed eight-character prefix; a null Tag throws
		// NullReferenceException.
		return this.Tag.Length == 16 && this.Tag.StartsWith("RFE6GENT");
	}

	public void WriteBytes(byte[] data, ushort length)
	{
		// Writes only the first length bytes of data.
		this.serialPort.Write(data, 0, (int)length);
	}

	public void DiscardInput()
	{
		// Reads and throws away any pending input so the next read sees only fresh data.
		if (this.serialPort.BytesToRead > 0)
		{
			this.serialPort.ReadExisting();
		}
	}

	public bool IsPortOpen2()
	{
		return this.serialPort.IsOpen;
	}

	/// <summary>
	/// Holds the serialPort monitor and waits in 100 ms ticks (e.g. 1000 ms gives 10) while four or
	/// fewer bytes are pending, then reads a line. A line starting with "#C3" returns 0 and stops;
	/// any other line returns 1 and keeps polling until time runs out. An exception is logged and
	/// marks the port as closed.
	/// </summary>
	public int ReadResponse(int timeoutMs)
	{
		int result = 2;
		string line = string.Empty;
		try
		{
			Monitor.Enter(this.serialPort);
			int remaining = timeoutMs / 100;
			do
			{
				while (this.serialPort.BytesToRead <= 4 && remaining > 0)
				{
					Thread.Sleep(100);
					remaining--;
				}
				if (this.serialPort.BytesToRead > 0)
				{
					line = this.serialPort.ReadLine();
				}
				if (line.StartsWith("#C3"))
				{
					this.Log("Error during configuration command", false);
					result = 0;
				}
				else
				{
					this.Log(Environment.NewLine + "Empty line received." + line, true);
					result = 1;
				}
			}
			while (result != 0 && remaining > 0);
		}
		catch (Exception ex)
		{
			this.Log("Protected SerialRead exception: " + ex.ToString(), true);
			this.IsPortOpen = false;
		}
		finally
		{
			Monitor.Exit(this.serialPort);
		}
		return result;
	}

	public bool IsCancelRequested()
	{
		return this.cancelRequested;
	}

	public void SetCancelRequested(bool value)
	{
		this.cancelRequested = value;
	}

	public bool IsTestMode()
	{
		return this.EchoEnabled;
	}

	public bool IsSimulated()
	{
		object[] array = new object[]
		{
			this
		};
		return (bool)ResourceLoader.GetSharedHost().Invoke(ResourceLoader.GetResourceStream(), "", array);
	}

	public string GetDisplayName()
	{
		object[] array = new object[]
		{
			this
		};
		return (string)ResourceLoader.GetSharedHost().Invoke(ResourceLoader.GetResourceStream(), "", array);
	}

	public string GetSiteName()
	{
		return this.siteName;
	}

	public string GetSiteCode()
	{
		return this.siteCode;
	}

	public string GetSiteNote()
	{
		return this.siteNote;
	}

	public ushort GetAltitudeCode()
	{
		if (string.IsNullOrEmpty(this.altitudeText))
		{
			return 0;
		}
		// An empty or null text gives 0; a non-numeric or negative text makes Convert.ToUInt16
		// throw FormatException or OverflowException.
		return Convert.ToUInt16(this.altitudeText);
	}

	public ushort GetDataLength()
	{
		return this.dataLength;
	}

	public void SetDataLength(ushort value)
	{
		this.dataLength = value;
	}

	public string GetUnitLabel()
	{
		return this.outputPrefix;
	}

	/// <summary>
	/// Converts a degrees-and-minutes string with a trailing hemisphere letter into signed decimal
	/// degrees with five decimals. The degrees are the digits up to two places before the dot, and
	/// the minutes run from there to before the last character. Example: "4807.038N" gives 48 +
	/// 7.038/60 = "48.11730". W and S negate the value. A missing dot, a value beyond ±90 or ±180,
	/// or an exception returns empty.
	/// </summary>
	private string ParseCoordinate(string coordinate)
	{
		string result = string.Empty;
		try
		{
			bool isLatitude = coordinate.Contains("S") || coordinate.Contains("N");
			double limit = (double)(isLatitude ? 90 : 180);
			// IndexOf returns -1 when there is no dot, which makes this -3 and sends the input to
			// the empty result.
			int degreeLength = coordinate.IndexOf('.') - 2;
			if (degreeLength < 0)
			{
				result = string.Empty;
			}
			else
			{
				double degrees = Convert.ToDouble(coordinate.Substring(0, degreeLength), CultureInfo.InvariantCulture);
				double minutes = Convert.ToDouble(coordinate.Substring(degreeLength, coordinate.Length - degreeLength - 1), CultureInfo.InvariantCulture);
				double value = degrees + minutes / 60.0;
				if (coordinate.Contains("W") || coordinate.Contains("S"))
				{
					value *= -1.0;
				}
				if (value > limit || value < -1.0 * limit)
				{
					this.Log("Invalid GPS coordinate position: " + ((!isLatitude) ? "Longitude" : "Latitude"), false);
					result = string.Empty;
				}
				else
				{
					result = Math.Round(value, 5).ToString("F5", CultureInfo.InvariantCulture);
				}
			}
		}
		catch (Exception ex)
		{
			this.Log("ConvertGPSDataCoordinates() exception:" + ex.ToString(), false);
		}
		return result;
	}

	public bool IsLocked3()
	{
		return this.isLocked2;
	}

	public void ClearSiteInfo()
	{
		this.altitudeText = string.Empty;
		this.siteNote = string.Empty;
		this.siteCode = string.Empty;
		this.siteName = string.Empty;
		// Resets all five site text fields, including outputPrefix, to empty.
		this.outputPrefix = string.Empty;
	}

	public DeviceController.ScanProfile GetScanProfile()
	{
		return this.scanProfile;
	}

	public void SetScanProfile(DeviceController.ScanProfile value)
	{
		this.scanProfile = value;
	}

	public double GetPeakLevel2()
	{
		return this.peakLevel2;
	}

	public double GetCalibrationOffset()
	{
		return this.calibrationOffset;
	}

	public void SetCalibrationOffset(double value)
	{
		this.calibrationOffset = value;
	}

	public bool IsAutoRange2()
	{
		return this.autoRange;
	}

	public void SetAutoRange2(bool value)
	{
		this.autoRange = value;
	}

	public short GetOffsetCode()
	{
		return this.offsetCode;
	}

	public void SetOffsetCode(short value)
	{
		this.offsetCode = value;
	}

	/// <summary>
	/// Reads and writes the segmentCount field.
	/// </summary>
	public ushort GetStartCode()
	{
		return this.segmentCount;
	}

	public void SetStartCode(ushort value)
	{
		this.segmentCount = value;
	}

	public ushort GetSegmentSize()
	{
		return this.segmentSize;
	}

	public void SetSegmentSize(ushort value)
	{
		this.segmentSize = value;
	}

	public uint GetMaxSteps()
	{
		// Steps between the first and last segment. Example: 5 segments of 100 give 400. A count
		// of 0 wraps in uint arithmetic.
		return (this.segmentCount - 1u) * this.segmentSize;
	}

	public uint GetOrigin()
	{
		return 0u;
	}

	public double GetBaseFrequency()
	{
		return this.baseFrequency;
	}

	public double GetMinLevel2()
	{
		return (double)this.minLevel2;
	}

	public double GetMaxLevel()
	{
		return (double)this.maxLevel;
	}

	public double GetMaxLevelCalibrated()
	{
		// Adds the gain offset to the stored maximum, giving a value in calibrated terms; the
		// minimum and the fixed limits below use the same offset.
		return (double)this.maxLevel + this.GetGainOffset();
	}

	public double GetMinLevelCalibrated()
	{
		return (double)this.minLevel2 + this.GetGainOffset();
	}

	/// <summary>
	/// Scales calibrationOffset by 1000 and copies columns 1 and 2 of the first row whose column-0
	/// key exceeds it into maxLevel and minLevel2. Example: 433.92 becomes 433920, which picks a
	/// row keyed 500000 over one keyed 400000. If no row exceeds it, or the table is null or empty,
	/// the levels stay unchanged.
	/// </summary>
	public void BuildLevelTable()
	{
		double frequency = this.calibrationOffset * 1000.0;
		if (this.levelTable != null && this.levelTable.Length > 0)
		{
			for (int i = 0; i < this.levelTable.GetLength(0); i++)
			{
				if (frequency < (double)this.levelTable[i, 0])
				{
					frequency = (double)this.levelTable[i, 0];
					this.maxLevel = this.levelTable[i, 1];
					this.minLevel2 = this.levelTable[i, 2];
					return;
				}
			}
		}
	}

	/// <summary>
	/// Returns column 2 of the first row whose key exceeds frequency, but only when frequency lies
	/// between the first and last keys; otherwise it returns -60. A frequency equal to the last key
	/// is in range but no row exceeds it, so it also gives -60. The table must be non-null with at
	/// least one row.
	/// </summary>
	public int LookupLevel(double frequency)
	{
		int result = -60;
		int length = this.levelTable.GetLength(0);
		double lowest = (double)this.levelTable[0, 0];
		double highest = (double)this.levelTable[length - 1, 0];
		if (frequency >= lowest && frequency <= highest)
		{
			for (int i = 0; i < length; i++)
			{
				if (frequency < (double)this.levelTable[i, 0])
				{
					result = this.levelTable[i, 2];
					break;
				}
			}
		}
		return result;
	}

	public DeviceController.Calibration2 GetCalibration4()
	{
		return this.calibration2;
	}

	public void SetCalibration(DeviceController.Calibration2 value)
	{
		this.calibration2 = value;
	}

	public double GetReferenceLevel2()
	{
		return this.referenceLevel2;
	}

	public void SetReferenceLevel2(double value)
	{
		this.referenceLevel2 = value;
	}

	public double GetReferenceGain()
	{
		return this.referenceGain;
	}

	public void SetReferenceGain(double value)
	{
		this.referenceGain = value;
	}

	public short GetRawOffset()
	{
		return this.rawOffset;
	}

	public void SetRawOffset(short value)
	{
		this.rawOffset = value;
	}

	public double GetReserveLevel()
	{
		return this.reserveLevel;
	}

	public double GetUpperLimit2()
	{
		return 35f + this.GetGainOffset();
	}

	public double GetLowerLimit()
	{
		return -120f + this.GetGainOffset();
	}

	public ushort GetPointCount2()
	{
		return this.pointCount;
	}

	public void SetPointCount2(ushort value)
	{
		this.pointCount = value;
	}

	public ushort GetPointSize()
	{
		return this.pointSize;
	}

	public void SetPointSize(ushort value)
	{
		this.pointSize = value;
	}

	public ushort GetLastPoint()
	{
		return this.lastPoint;
	}

	public bool IsCalibrated3()
	{
		return this.isCalibrated4;
	}

	public void SetCalibrated3(bool value)
	{
		this.isCalibrated4 = value;
	}

	public uint GetTotalPoints()
	{
		// Same span calculation as GetMaxSteps, with pointCount and pointSize; a pointCount of 0
		// wraps in uint arithmetic.
		return (this.pointCount - 1u) * this.pointSize;
	}
}
