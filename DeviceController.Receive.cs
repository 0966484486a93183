/*
 * ReadLoop polls serialPort until isReading is cleared, keeps unread text in a local buffer, cuts
 * it into frames by their lead character, and enqueues each frame into PendingMessages under that
 * queue's monitor. A frame is queued as a string, ParsedSentence, Sample or Page. Text frames
 * start with '#' and end in a two-character terminator; '$' frames carry their length in the
 * header or have a fixed size. ProcessReceivedData dequeues these objects one at a time and routes
 * them by type into device state and events, handing strings to ProcessReceivedText. While
 * IsStopPending is set, ReadLoop also drives a step-by-step tracking exchange with PairedDevice
 * from the sweeps it parses.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;

public sealed partial class DeviceController : IDisposable
{
	/// <summary>
	/// Check received port and parse message dequeueing needed messages
	/// </summary>
	private void ReadLoop()
	{
		// strTemp holds text carried across polls, so a frame split over two reads waits here
		// until the rest arrives.
		string strTemp;
		bool bMessageReceivedInLoop;
		// lastSweep copies the latest sweep header that parsed; its start value, step and level
		// offset are needed to build a Sample from sweep data, so data arriving before any header
		// yields no Sample.
		ParsedSentence lastSweep = null;
		// trackingSample gathers one peak amplitude per tracking step, indexed by ElapsedCounter,
		// and is rebuilt whenever a reading arrives with ElapsedCounter at 0.
		Sample trackingSample = null;
		IsStopPending = false;
		bMessageReceivedInLoop = false;
		// iWeakCount counts tracking readings below the level threshold and restarts when a
		// tracking-start line arrives.
		int iWeakCount = 0;
		// The buffer is cleared on each outer pass, so text held when the port stops counting as
		// open is dropped; the outer loop then waits 500 ms between checks.
		while (isReading)
		{
			strTemp = string.Empty;

			// While debugEnabled is set, no bytes are read; they stay in the port's own buffer.
			while (debugEnabled)
			{
				Thread.Sleep(100);
			}

			while (IsPortOpen && isReading)
			{
				string strTempRX = string.Empty;

				bMessageReceivedInLoop = false;

				while (debugEnabled)
				{
					Thread.Sleep(100);
				}

				// retrieve available data from port
				try
				{
					// The finally block releases this lock even when ReadExisting throws, and code
					// elsewhere that locks serialPort cannot interleave with the read.
					Monitor.Enter(serialPort);
					if (serialPort.IsOpen)
					{
						// ReadExisting runs only when bytes are waiting, so strTempRX stays empty
						// on an idle poll.
						if (serialPort.BytesToRead > 0)
						{
							strTempRX = serialPort.ReadExisting();
						}
					}
					else if (IsPortOpen && isCalibrated)
					{
						// The port object is closed while IsPortOpen still holds; the partial
						// buffer can no longer complete, and the queued resource string is the
						// exact text ProcessReceivedText compares against.
						strTemp = string.Empty;
						Monitor.Enter(PendingMessages);
						PendingMessages.Enqueue(ResourceStrings.GetString(23423742));
						Monitor.Exit(PendingMessages);
					}
				}
				catch (IOException)
				{
				}
				catch (TimeoutException)
				{
				}
				catch (Exception e)
				{
					// Exceptions other than I/O and timeout are reported: the full exception text
					// while the port is open, otherwise a resource prefix plus the message alone;
					// the close message follows only when calibrated and closed.
					bool bPort_IsOpen = false;
					bPort_IsOpen = serialPort.IsOpen;
					String strErrorMessage;
					if (bPort_IsOpen)
						strErrorMessage = e.ToString();
					else
						strErrorMessage = ResourceStrings.GetString(23423701) + e.Message;

					Monitor.Enter(PendingMessages);
					PendingMessages.Enqueue(strErrorMessage);
					Monitor.Exit(PendingMessages);

					if (isCalibrated && !bPort_IsOpen)
					{
						strTemp = string.Empty;
						Monitor.Enter(PendingMessages);
						PendingMessages.Enqueue(ResourceStrings.GetString(23423742));
						Monitor.Exit(PendingMessages);
					}
				}
				finally
				{
					Monitor.Exit(serialPort);
				}

				if (strTempRX.Length > 0)
				{
					if (TraceIncoming)
					{
						// With TraceIncoming, a raw copy of every read is appended to lastMessage
						// under the bufferLock mutex.
						bufferLock.WaitOne();
						lastMessage += strTempRX;
						bufferLock.ReleaseMutex();
					}

					strTemp += strTempRX;
					strTempRX = string.Empty;

					// resetPending drops the whole buffer, including the bytes just read, and is
					// cleared, so a request discards one read.
					if (resetPending)
					{
						resetPending = false;
						strTemp = string.Empty;
					}
				}

				//If more than expected bytes, clean buffer
				if (strTemp.Length > 2 * 1024 * 33)
				{
					// The limit is 2 × 1024 × 33 = 67,584 characters; a larger buffer is discarded
					// whole, with its length traced first.
					if (TraceIncoming)
					{
						Monitor.Enter(PendingMessages);
						PendingMessages.Enqueue(ResourceStrings.GetString(23423676) + strTemp.Length.ToString() + ResourceStrings.GetString(23370618));
						Monitor.Exit(PendingMessages);
					}
					strTemp = string.Empty;
				}

				// Queue anything that's complete and clean buffer
				if (strTemp.Length > 0)
				{
					if (strTemp[0] == '#')
					{
						// The terminator comes from resource 23332663 and is always skipped as two
						// characters.
						int iIndexEOL = strTemp.IndexOf(ResourceStrings.GetString(23332663));

						// While messages in buffer, parse & add to queue
						while (iIndexEOL > 0)
						{
							// The loop needs iIndexEOL > 0, so a line whose terminator is at
							// position 0 stops it; each pass removes the line and its two
							// terminator characters from the front.
							bMessageReceivedInLoop = true;

							string strLine = strTemp.Substring(0, iIndexEOL);
							strTemp = strTemp.Substring(iIndexEOL + 2);

							// The first such line starts tracking by sending command word 0 to
							// PairedDevice and, 100 ms later, to this controller; IsStopPending
							// then stops repeats from resending, and iWeakCount restarts.
							if (strLine.Length > 2 && strLine.StartsWith(ResourceStrings.GetString(23423642)))
							{
								if (!IsStopPending)
								{
									PairedDevice.SendCommandWord(0);
									Thread.Sleep(100);
									SendCommandWord(0);
								}
								IsStopPending = true;
								iWeakCount = 0;
								Monitor.Enter(PendingMessages);
								PendingMessages.Enqueue(strLine);
								Monitor.Exit(PendingMessages);
							}
							else if (strLine.Length > 2 && strLine.StartsWith(ResourceStrings.GetString(23423616)))
							{
								IsStopPending = false;
								Monitor.Enter(PendingMessages);
								PendingMessages.Enqueue(strLine);
								Monitor.Exit(PendingMessages);
							}
							else if (strLine.Length > 5 && (strLine.StartsWith(ResourceStrings.GetString(23425717)) ||
								strLine.StartsWith(ResourceStrings.GetString(23425720)) ||
								strLine.StartsWith(ResourceStrings.GetString(23425669))) ||
								(strLine.StartsWith(ResourceStrings.GetString(23425707)) && strLine[4] != 'M' ||
								strLine.StartsWith(ResourceStrings.GetString(23425680))))
							{
								// A sweep header; a line with prefix 23425707 and 'M' at index 4
								// is excluded here, so it falls to the plain-text branch below.
								// Header lines clear IsStopPending.
								IsStopPending = false;
								if (TraceIncoming)
								{
									Monitor.Enter(PendingMessages);
									PendingMessages.Enqueue(ResourceStrings.GetString(23423606) + strTemp.Length.ToString(ResourceStrings.GetString(23390340)));
									Monitor.Exit(PendingMessages);
								}
								ParsedSentence swp = new ParsedSentence();
								// A header that fails to parse is dropped without being queued. A
								// parsed one is copied to lastSweep and sizes SampleQueueStore:
								// last index 111, for instance, gives 112 points.
								if (swp.Parse(strLine))
								{
									lastSweep = new ParsedSentence(swp);
									Monitor.Enter(PendingMessages);
									PendingMessages.Enqueue(swp);
									Monitor.Exit(PendingMessages);

									try
									{
										Monitor.Enter(SampleQueueStore);
										SampleQueueStore.Configure(lastSweep.StartValue, lastSweep.StepSize, (ushort)(lastSweep.GetLastIndex() + 1));
									}
									finally
									{
										Monitor.Exit(SampleQueueStore);
									}
								}
							}
							else
							{
								Monitor.Enter(PendingMessages);
								PendingMessages.Enqueue(strLine);
								Monitor.Exit(PendingMessages);
							}

							// Line cutting continues only while the rest is at least two
							// characters and starts with '#'; anything else drops through to the
							// '$' and plain-text handling in the same pass.
							iIndexEOL = 0;
							if (strTemp.Length >= 2 && strTemp[0] == '#')
							{
								iIndexEOL = strTemp.IndexOf(ResourceStrings.GetString(23332663));
							}
						}
					}

					// Parse remaining serial commands
					if (strTemp.Length > 1 && strTemp[0] == '$')
					{
						// For "$C" frames the total length starts at 2 for "$C". For 'c' or 'd' it
						// adds the byte at index 3 plus 4 (10 gives 16 in all); for 'b', (byte at
						// index 4 + 1) × 16 + 10 (3 gives 76). Any other third character leaves 2,
						// so nothing is taken.
						if (strTemp.Length > 4 && strTemp[1] == 'C')
						{
							bMessageReceivedInLoop = true;
							ushort iPackageLen = 2; //We count for $C already included

							switch (strTemp[2])
							{
								case 'c':
								case 'd':
									iPackageLen += (byte)(Convert.ToByte(strTemp[3]) + 4);
									break;
								case 'b':
									iPackageLen += (ushort)((Convert.ToByte(strTemp[4]) + 1) * 16 + 10);
									break;
							}
							// An incomplete "$C" frame stays at the front, but
							// bMessageReceivedInLoop is already set, so the loop polls again
							// without sleeping.
							if (iPackageLen > 2 && strTemp.Length >= iPackageLen)
							{
								string strConfigMessage = strTemp.Substring(0, iPackageLen);
								strTemp = strTemp.Substring(iPackageLen);
								Monitor.Enter(PendingMessages);
								PendingMessages.Enqueue(strConfigMessage);
								Monitor.Exit(PendingMessages);
							}
						}
						else if (QueueFrame(ref strTemp, 16, '2', 16))
						{
							// The QueueFrame calls are tried in order and the first that returns
							// true ends the chain for this pass.
							bMessageReceivedInLoop = true;
						}
						else if (QueueFrame(ref strTemp, 16, '3', 16))
						{
							bMessageReceivedInLoop = true;
						}
						else if (QueueFrame(ref strTemp, 16, '^', 16))
						{
							bMessageReceivedInLoop = true;
						}
						else if (QueueFrame(ref strTemp, 6, '\u00F1', 4))
						{
							bMessageReceivedInLoop = true;
						}
						else if (QueueFrame(ref strTemp, 10, 'P', 0))
						{
							bMessageReceivedInLoop = true;
						}
						else if (strTemp.Length > 3 && (strTemp[1] == 'q' || strTemp[1] == 'Q'))
						{
							// 'q' has a one-byte length at index 2 and a 3-character header; 'Q'
							// adds 256 × the byte at index 3 and a 4-character header. Two
							// trailing characters follow, so "Q" with bytes 16 and 1 gives 272
							// data characters and 278 in all.
							ushort iDataLen = (byte)strTemp[2];
							int iHeaderLen = 3;
							if (strTemp[1] == 'Q')
							{
								iDataLen += (ushort)(256 * (byte)strTemp[3]);
								iHeaderLen = 4;
							}
							ushort iPacketLen = (ushort)(iHeaderLen + iDataLen + 2);
							if (strTemp.Length >= iPacketLen)
							{
								bMessageReceivedInLoop = true;
								Monitor.Enter(PendingMessages);
								PendingMessages.Enqueue(strTemp.Substring(0, iPacketLen));
								Monitor.Exit(PendingMessages);
								strTemp = strTemp.Substring(iPacketLen);
							}
						}
						else if (strTemp.Length > 1 && strTemp[1] == 'D')
						{
							// A "$D" dump is fixed at 1028 characters: a 2-character header, 1024
							// data characters and two trailing characters that are dropped. If
							// Page.Parse fails, the prefixed data is queued as plain text.
							bMessageReceivedInLoop = true;
							if (TraceIncoming)
							{
								Monitor.Enter(PendingMessages);
								PendingMessages.Enqueue(ResourceStrings.GetString(23423599) + strTemp.Length.ToString(ResourceStrings.GetString(23390340)));
								Monitor.Exit(PendingMessages);
							}
							if (strTemp.Length >= 1028)
							{
								string strPageData = ResourceStrings.GetString(23423581) + strTemp.Substring(2, 1024);
								strTemp = strTemp.Substring(1028);
								Page page = new Page(128, 8);
								if (page.Parse(strPageData))
								{
									Monitor.Enter(PendingMessages);
									PendingMessages.Enqueue(page);
									Monitor.Exit(PendingMessages);
								}
								else
								{
									Monitor.Enter(PendingMessages);
									PendingMessages.Enqueue(strPageData);
									Monitor.Exit(PendingMessages);
								}
							}
						}
						else if (strTemp.Length > 100 && strTemp[1] == 'Z')
						{
							// A "$Z" frame is entered above 100 characters and taken at 104. Each
							// of the 100 bytes from index 2 becomes byte / −2.0, so 170 gives
							// −85.0, and the values are joined behind a resource prefix.
							bMessageReceivedInLoop = true;
							if (TraceIncoming)
							{
								Monitor.Enter(PendingMessages);
								PendingMessages.Enqueue(ResourceStrings.GetString(23423556) + strTemp.Length.ToString(ResourceStrings.GetString(23390340)));
								Monitor.Exit(PendingMessages);
							}
							if (strTemp.Length >= 104)
							{
								string strConfigData = ResourceStrings.GetString(23423538);
								for (int i = 0; i < 100; i++)
								{
									double dMaxAmplitude = Convert.ToDouble(Convert.ToByte(strTemp[2 + i]) / -2.0, CultureInfo.InvariantCulture);
									strConfigData = strConfigData + ResourceStrings.GetString(23366184) + dMaxAmplitude.ToString(ResourceStrings.GetString(23394367));
								}
								strTemp = strTemp.Substring(104);
								Monitor.Enter(PendingMessages);
								PendingMessages.Enqueue(strConfigData);
								Monitor.Exit(PendingMessages);
							}
						}
						else if (strTemp.Length > 3 && (strTemp[1] == 'S' || strTemp[1] == 's' || strTemp[1] == 'z'))
						{
							// sweep data dump messages with different prefixes
							bMessageReceivedInLoop = true;
							// The byte at index 2 is a count: a plain count for 'S'; blocks of 16
							// for 's', with 0 meaning 256 (3 gives 48, 0 gives 4096); for 'z',
							// that byte × 256 + the byte at index 3, with a 4-character header (1
							// and 44 give 300).
							ushort iSweepDataLen = (byte)strTemp[2];
							int iIndexSweepData = 3;
							if (strTemp[1] == 's') //represents 16 values
							{
								if (iSweepDataLen == 0)
									iSweepDataLen = 256;
								iSweepDataLen *= 16;
							}
							else if (strTemp[1] == 'z') //represents 256 values
							{
								iSweepDataLen *= 256;
								iSweepDataLen += (byte)strTemp[3];
								iIndexSweepData++;
							}

							if (TraceIncoming && TransmitDepth == 0)
							{
								Monitor.Enter(PendingMessages);
								PendingMessages.Enqueue(ResourceStrings.GetString(23423520) + iSweepDataLen.ToString(ResourceStrings.GetString(23382279)) +
									ResourceStrings.GetString(23366184) + strTemp.Length.ToString(ResourceStrings.GetString(23382279)));
								Monitor.Exit(PendingMessages);
							}

							// A frame needs header, data and the two-character terminator right
							// after the data; with EchoEnabled, 12 more characters must also be
							// present before it is taken.
							int iEndSweepData = iIndexSweepData + iSweepDataLen;
							bool bLengthAvailable = strTemp.Length >= iEndSweepData + 2;
							bool bEndsWithEOL = bLengthAvailable && strTemp.Substring(iEndSweepData, 2) == ResourceStrings.GetString(23332663);
							bool bComplete = false;
							if (bEndsWithEOL)
							{
								if (EchoEnabled)
									bComplete = strTemp.Length >= iEndSweepData + 2 + 12;
								else
									bComplete = true;
							}

							bool bSkipped = false;
							// When the frame is short or its terminator is wrong, and marker
							// 23423517 appears anywhere in the buffer, the buffer is cut to 5
							// characters past its first occurrence and bSkipped blocks both
							// recovery branches below.
							if (!bLengthAvailable || !bEndsWithEOL)
							{
								if (strTemp.Contains(ResourceStrings.GetString(23423517)))
								{
									bSkipped = true;
									if (TraceIncoming)
									{
										Monitor.Enter(PendingMessages);
										PendingMessages.Enqueue(ResourceStrings.GetString(23423489));
										Monitor.Exit(PendingMessages);
									}
									strTemp = strTemp.Substring(strTemp.IndexOf(ResourceStrings.GetString(23423517)) + 5);
								}
							}

							if (TraceIncoming && TransmitDepth == 0)
							{
								Monitor.Enter(PendingMessages);
								PendingMessages.Enqueue(ResourceStrings.GetString(23423997) + bEndsWithEOL.ToString() + ResourceStrings.GetString(23423976) + bLengthAvailable.ToString());
								Monitor.Exit(PendingMessages);
							}

							// With a terminator in place but the 12 echo characters still missing,
							// nothing is done and the frame waits.
							if (bEndsWithEOL)
							{
								if (bComplete)
								{
									bool bHasTrailer = false;
									if (EchoEnabled)
									{
										// The 12 characters after the terminator count as a
										// trailer only if they start with resource 23423942 and
										// end with the terminator. Otherwise, diagnostics are
										// queued with a hex dump of at most 256 characters, and
										// those characters stay in the buffer.
										string strTrailer = strTemp.Substring(iEndSweepData + 2, 12);
										bHasTrailer = strTrailer.StartsWith(ResourceStrings.GetString(23423942)) && strTrailer.EndsWith(ResourceStrings.GetString(23332663));
										if (!bHasTrailer)
										{
											int iDumpLength = strTemp.Length - (iEndSweepData + 2);
											if (iDumpLength > 256)
											{
												iDumpLength = 256;
											}
											Monitor.Enter(PendingMessages);
											PendingMessages.Enqueue(ResourceStrings.GetString(23423949) + HexDump(strTrailer));
											PendingMessages.Enqueue(ResourceStrings.GetString(23423892) + strTemp.Length.ToString() + ResourceStrings.GetString(23423878) + iEndSweepData.ToString());
											PendingMessages.Enqueue(ResourceStrings.GetString(23423997) + bEndsWithEOL.ToString() + ResourceStrings.GetString(23423976) + bLengthAvailable.ToString());
											PendingMessages.Enqueue(HexDump(strTemp.Substring(iEndSweepData + 2, iDumpLength)));
											Monitor.Exit(PendingMessages);
										}
									}

									//full packet already contains complete message to parse, let's parse it
									string strSweepMessage = ResourceStrings.GetString(23423847) + strTemp.Substring(iIndexSweepData, bHasTrailer ? iSweepDataLen + 12 : iSweepDataLen);
									if (lastSweep != null)
									{
										// The point count comes from the header, except during
										// tracking, where the data length is used, so a short
										// tracking reading is not sized by the full sweep.
										ushort iSteps = (ushort)(lastSweep.GetLastIndex() + 1);
										if (IsStopPending)
										{
											iSteps = iSweepDataLen;
										}
										// correction shifts the start, and a negative result is
										// clamped to 0.0.
										double dStartValue = lastSweep.StartValue + correction;
										if (dStartValue < 0.0)
										{
											dStartValue = 0.0;
										}
										Sample sweepData = new Sample(dStartValue, lastSweep.StepSize, iSteps);
										int iGainOffset = 0;
										// A gain offset applies only with a non-default
										// connection, gain support, no sub-giga model and a model
										// other than MODEL_2400_PLUS; the partial-data path below
										// has no test for that model.
										if (ConnectionMode != default(ConnectionKind) && SupportsGainSetting() && !IsSubGigaModel() && DetectedModel != DeviceModel.MODEL_2400_PLUS)
										{
											iGainOffset = Convert.ToInt32(GetGainOffset());
										}
										string strLog = string.Empty;
										if (EchoEnabled)
										{
											sweepData.SetTrailerMissing(!bHasTrailer);
										}
										if (sweepData.Parse(strSweepMessage, lastSweep.LevelOffset + iGainOffset, out strLog, autoStart, isConnected))
										{
											if (!String.IsNullOrEmpty(strLog))
											{
												Monitor.Enter(PendingMessages);
												PendingMessages.Enqueue(strLog);
												Monitor.Exit(PendingMessages);
											}
											if (!sweepData.HasLevels() && !sweepData.HasMarkers())
											{
												Monitor.Enter(PendingMessages);
												PendingMessages.Enqueue(ResourceStrings.GetString(23423854));
												Monitor.Exit(PendingMessages);
											}
											// ResetSamples runs after every parsed sweep, before
											// it is routed.
											ResetSamples();
											if (!IsStopPending)
											{
												if (TraceIncoming)
												{
													Monitor.Enter(PendingMessages);
													PendingMessages.Enqueue(sweepData.Dump());
													Monitor.Exit(PendingMessages);
												}
												// Outside tracking, sweeps of five points or fewer
												// are parsed but never queued.
												if (iSteps > 5)
												{
													Monitor.Enter(PendingMessages);
													PendingMessages.Enqueue(sweepData);
													Monitor.Exit(PendingMessages);
												}
											}
											else
											{
												if (ElapsedCounter == 0)
												{
													// A new tracking trace spans GetSampleCount2() + 1
													// steps, starting at GetThresholdLow() +
													// GetCorrection() with step GetRangeDistance().
													trackingSample = new Sample(PairedDevice.GetThresholdLow() + GetCorrection(), PairedDevice.GetRangeDistance(), (ushort)(PairedDevice.GetSampleCount2() + 1));
												}
												if (sweepData.GetPointCount() == 3)
												{
													// In a three-point reading, an end point above the
													// middle one is queued as a diagnostic with the step
													// counter.
													if (sweepData.GetAmplitude((ushort)0) > sweepData.GetAmplitude((ushort)1) || sweepData.GetAmplitude((ushort)2) > sweepData.GetAmplitude((ushort)1))
													{
														PendingMessages.Enqueue(ResourceStrings.GetString(23423795) + ElapsedCounter.ToString() + ResourceStrings.GetString(23385967) + sweepData.Dump());
													}
												}
												float fPeakLevel = sweepData.GetAmplitude(sweepData.FindMaxIndex());
												trackingSample.SetAmplitude(ElapsedCounter, fPeakLevel);
												// The step advances unless sniffing is on, the
												// device is running and the peak is at or below −80
												// + offsetValue + gain offset. With both offsets at
												// 0, a peak of −85 does not advance and counts as
												// weak.
												if (!IsSniffingStarted || fPeakLevel > -80.0 + offsetValue + iGainOffset || !IsRunning)
												{
													ElapsedCounter++;
												}
												else
												{
													iWeakCount++;
													// More weak readings than a fifth of the steps
													// (integer division: 100 steps need 21) ends
													// tracking and queues the partial trace.
													if (IsSniffingStarted && iWeakCount > (ushort)(PairedDevice.GetSampleCount2() + 1) / 5)
													{
														PairedDevice.SendTrackingOff();
														IsStopPending = false;
														Monitor.Enter(PendingMessages);
														PendingMessages.Enqueue(ResourceStrings.GetString(23423777));
														PendingMessages.Enqueue(trackingSample);
														Monitor.Exit(PendingMessages);
													}
												}
												if (IsStopPending)
												{
													ushort iTotalSteps = (ushort)(PairedDevice.GetSampleCount2() + 1);
													// With steps left, the next step index goes to
													// PairedDevice, then 20 ms later to this controller;
													// when not running, tracking is switched off
													// instead.
													if (ElapsedCounter < iTotalSteps)
													{
														if (IsRunning)
														{
															PairedDevice.SendCommandWord(ElapsedCounter);
															Thread.Sleep(20);
															SendCommandWord(ElapsedCounter);
														}
														else
														{
															PairedDevice.SendTrackingOff();
															IsStopPending = false;
														}
													}
													else
													{
														// After a full pass, both counters rise, the trace
														// is queued and the step resets. Tracking ends when
														// sniffing and StartCounter exceeds maxRetries, when
														// not running, or when not sniffing and a non-zero
														// maxRetries is reached by EndCounter. Otherwise a
														// new pass starts at step 0, 50 ms apart.
														StartCounter++;
														EndCounter++;
														Monitor.Enter(PendingMessages);
														PendingMessages.Enqueue(trackingSample);
														Monitor.Exit(PendingMessages);
														ElapsedCounter = 0;
														if (IsSniffingStarted && StartCounter > maxRetries || (!IsRunning || !IsSniffingStarted && maxRetries != 0 && EndCounter >= maxRetries))
														{
															PairedDevice.SendTrackingOff();
															IsStopPending = false;
														}
														else
														{
															PairedDevice.SendCommandWord(0);
															Thread.Sleep(50);
															SendCommandWord(0);
														}
													}
												}
											}
										}
										else
										{
											// A sweep that Sample.Parse rejects is queued as its
											// prefixed text.
											Monitor.Enter(PendingMessages);
											PendingMessages.Enqueue(strSweepMessage);
											Monitor.Exit(PendingMessages);
										}
									}
									else if (TraceIncoming)
									{
										Monitor.Enter(PendingMessages);
										PendingMessages.Enqueue(ResourceStrings.GetString(23423187));
										Monitor.Exit(PendingMessages);
									}

									//Delete strTemp
									strTemp = strTemp.Substring(bHasTrailer ? iEndSweepData + 2 + 12 : iEndSweepData + 2);
									if (TraceIncoming)
									{
										// The trace shows at most the first 10 characters left in
										// the buffer.
										string strDebugData = ResourceStrings.GetString(23423102);
										int iDebugLength = strTemp.Length;

										if (iDebugLength > 10)
										{
											iDebugLength = 10;
										}

										if (iDebugLength > 0)
										{
											strDebugData += strTemp.Substring(0, iDebugLength);
										}

										Monitor.Enter(PendingMessages);
										PendingMessages.Enqueue(strDebugData);
										Monitor.Exit(PendingMessages);
									}
								}
							}
							else if (bLengthAvailable && !bSkipped)
							{
								// The terminator is not where the length says: everything up to
								// and including the next terminator after the expected end is
								// discarded, and both lengths are reported.
								int iFoundIdxEol = strTemp.IndexOf(ResourceStrings.GetString(23332663), iEndSweepData);
								if (iFoundIdxEol >= 0)
								{
									Monitor.Enter(PendingMessages);
									string strDiscarded = ResourceStrings.GetString(23423083) + (iFoundIdxEol + 2).ToString() +
										ResourceStrings.GetString(23423029) + (iEndSweepData + 2).ToString() + ResourceStrings.GetString(23370618);
									if (TraceIncoming)
									{
										strDiscarded += HexDump(strTemp.Substring(0, iFoundIdxEol + 2));
									}
									PendingMessages.Enqueue(strDiscarded);
									Monitor.Exit(PendingMessages);
									strTemp = strTemp.Substring(iFoundIdxEol + 2);
								}
							}
							else if (!bSkipped)
							{
								// The data received so far goes to SampleQueueStore.ProcessData,
								// but the buffer is not trimmed, so on later polls the same frame
								// is offered again with more bytes until it completes.
								int iPartialLength = strTemp.Length - iIndexSweepData;
								if (iPartialLength > 0)
								{
									string strPartialMessage = ResourceStrings.GetString(23423847) + strTemp.Substring(iIndexSweepData, iPartialLength);
									if (lastSweep != null)
									{
										int iGainOffset = 0;
										if (ConnectionMode != default(ConnectionKind) && SupportsGainSetting() && !IsSubGigaModel())
										{
											iGainOffset = Convert.ToInt32(GetGainOffset());
										}
										try
										{
											Monitor.Enter(SampleQueueStore);
											string strLog = string.Empty;
											SampleQueueStore.ProcessData(strPartialMessage, lastSweep.LevelOffset + iGainOffset, out strLog);
											if (!string.IsNullOrEmpty(strLog))
											{
												Monitor.Enter(PendingMessages);
												PendingMessages.Enqueue(strLog);
												Monitor.Exit(PendingMessages);
											}
										}
										finally
										{
											Monitor.Exit(SampleQueueStore);
										}
									}
								}
							}
						}
						//Obtain settings
						else if (strTemp.Length > 10 && strTemp[1] == 'R')
						{
							bMessageReceivedInLoop = true;
							// The settings length is the character at index 2 plus 256 × the one
							// at index 3; the frame is a 4-character header, the data and 2
							// trailing characters (0x20 and 0x01 give 288 and 294).
							int iSettingsLen = strTemp[2] + strTemp[3] * 256;
							if (strTemp.Length >= iSettingsLen + 6)
							{
								Monitor.Enter(PendingMessages);
								PendingMessages.Enqueue(ResourceStrings.GetString(23423006) + iSettingsLen.ToString());
								PendingMessages.Enqueue(ResourceStrings.GetString(23423477) + strTemp.Substring(4, iSettingsLen));
								Monitor.Exit(PendingMessages);
								strTemp = strTemp.Substring(iSettingsLen + 6);
							}
						}
						else
						{
							//We both queue for parsing, and delete, as we don't know what is this unexpected control string
							int iIndexEOL = strTemp.IndexOf(ResourceStrings.GetString(23332663));
							// Without a terminator, the unknown frame stays at the front until one
							// arrives.
							if (iIndexEOL >= 0)
							{
								strTemp = strTemp.Substring(iIndexEOL + 2);
								Monitor.Enter(PendingMessages);
								PendingMessages.Enqueue(ResourceStrings.GetString(23423484) + iIndexEOL.ToString() + 1.ToString() + ResourceStrings.GetString(23423428));
								Monitor.Exit(PendingMessages);
							}
						}
					}
					else
					{
						//Just queue string to check what's coming in
						int iIndexEOL = strTemp.IndexOf(ResourceStrings.GetString(23332663));
						// Empty lines are dropped. Text without a terminator stays, and with
						// TraceIncoming the whole buffer is reported again on each poll.
						if (iIndexEOL >= 0)
						{
							bMessageReceivedInLoop = true;
							string strToQueue = strTemp.Substring(0, iIndexEOL);
							strTemp = strTemp.Substring(iIndexEOL + 2);
							if (!string.IsNullOrEmpty(strToQueue))
							{
								Monitor.Enter(PendingMessages);
								PendingMessages.Enqueue(strToQueue);
								Monitor.Exit(PendingMessages);
							}
						}
						else if (TraceIncoming)
						{
							Monitor.Enter(PendingMessages);
							PendingMessages.Enqueue(ResourceStrings.GetString(23423414) + strTemp);
							Monitor.Exit(PendingMessages);
						}
					}
				}

				// The loop sleeps only when nothing was taken in this pass: 2 ms in tracking mode
				// so step replies are picked up sooner, otherwise 10 ms.
				if (!bMessageReceivedInLoop)
				{
					if (operatingMode != OperatingMode.MODE_TRACKING)
					{
						Thread.Sleep(10);
					}
					else
					{
						Thread.Sleep(2);
					}
				}
			}

			Thread.Sleep(500);
		}
	}

	/// <summary>
	/// The receive dispatcher: takes what ReadLoop queued in PendingMessages and turns it into
	/// state and events. A sweep configuration sets the sweep range; a sweep goes to the history
	/// (while tracking, to the active reading or the tracking trace); a screen dump goes to the page
	/// store; a memory block ('q'/'Q' frame) is copied to the memory image at the address last
	/// requested; the '2', '3' and '^' frames carry the main serial, the expansion serial and the
	/// unlock challenge; the model line carries main model, expansion model and firmware. With
	/// processAll false one message is handled, otherwise the queue is emptied. text is the last
	/// text message handled, empty when there was none. Returns true when a sweep was taken.
	/// </summary>
	public bool ProcessReceivedData(bool processAll, out string text)
	{
		bool sweepReceived = false;
		text = string.Empty;
		do
		{
			object message = null;
			// The lock is held only for Dequeue, so handlers run without it and ReadLoop keeps
			// queuing meanwhile.
			Monitor.Enter(PendingMessages);
			if (PendingMessages.Count > 0)
			{
				message = PendingMessages.Dequeue();
			}
			Monitor.Exit(PendingMessages);
			if (message == null)
			{
				// An empty queue ends the loop even when processAll is true.
				break;
			}

			if (message is ParsedSentence)
			{
				ParsedSentence config = (ParsedSentence)message;
				StartDistance = config.StartValue;
				stepSize = config.StepSize;
				// stepIndex is the last index, so the sweep has stepIndex + 1 points.
				stepIndex = config.GetLastIndex();
				ReferenceDistance = config.TopAmplitude;
				ReferenceTilt = config.BottomAmplitude;
				// The same point counts that LoadSweep reads as Wi-Fi analyzer sweeps.
				if (stepIndex + 1 == 13 || stepIndex + 1 == 28)
				{
					operatingMode = OperatingMode.MODE_WIFI_ANALYZER;
				}
				else
				{
					operatingMode = OperatingMode.MODE_SPECTRUM_ANALYZER;
				}
				OnGainChanged(EventArgs.Empty);
			}
			else if (message is Sample)
			{
				Sample sample = (Sample)message;
				sweepReceived = true;
				// The sniffing test comes first; without it a normalization reading would land in
				// the tracking trace.
				if ((IsRunning || IsStopPending) && IsSniffingStarted)
				{
					// A normalization pass: it is the reading the tracking result is judged on.
					activeInfo = sample;
					OnConnected(EventArgs.Empty);
				}
				else if (IsRunning || IsStopPending)
				{
					// A tracking pass, kept for the tracking graph.
					primaryTrace.Add(sample);
					OnTimeout(EventArgs.Empty);
				}
				else
				{
					// An ordinary sweep is logged and counted, measuredFrequency is taken at its
					// peak point, and timing is updated with the log's next version.
					ResultLog.Add(sample);
					receivedSamples++;
					measuredFrequency = sample.GetFrequencyMhz(sample.FindMaxIndex());
					UpdateSampleTiming(ResultLog.GetNextVersion(), sample.GetTimestamp());
					OnClosing(EventArgs.Empty);
				}
			}
			else if (message is Page)
			{
				Page page = (Page)message;
				// Flags come from primaryModel as it stands when the page is handled; the cursor
				// then moves to the new page count.
				page.SetFlags(primaryModel);
				limits.AddPage(page);
				SetCursorIndex(limits.GetPageCount());
				OnWarning(EventArgs.Empty);
			}
			else
			{
				// Any other object, strings included, is handled as text; with processAll, text
				// ends as the last one handled.
				text = message.ToString();
				ProcessReceivedText(text);
			}
		}
		while (processAll);
		return sweepReceived;
	}

	/// <summary>
	/// Applies one text message of the queue to the device state.
	/// </summary>
	private void ProcessReceivedText(string text)
	{
		// An exact match with the resource string ReadLoop queues for this case.
		if (text == ResourceStrings.GetString(23423742))
		{
			// ReadLoop found the port closed while it was still flagged open.
			ClosePort(false);
		}
		else if (text.Length > 5 && text.StartsWith(ResourceStrings.GetString(23425707)) && text[4] == 'M')
		{
			// The model line, the one header ReadLoop does not take as a sweep configuration.
			string[] fields = text.Substring(6).Split(new string[] { ResourceStrings.GetString(23381728) }, StringSplitOptions.None);
			byte mainCode;
			byte expansionCode;
			if (fields.Length >= 3 && byte.TryParse(fields[0], out mainCode) && byte.TryParse(fields[1], out expansionCode))
			{
				primaryModel = (DeviceModel)mainCode;
				secondaryModel = (DeviceModel)expansionCode;
				// IsAlternateProtocol picks the expansion model over the main one as
				// DetectedModel.
				DetectedModel = IsAlternateProtocol ? secondaryModel : primaryModel;
				StatusText = fields[2];
				DeviceVersion = text;
				IsIdentified = true;
				AppendStatusLine();
				OnScanCompleted(EventArgs.Empty);
			}
		}
		else if (text.Length > 3 && text[0] == '$' && (text[1] == 'q' || text[1] == 'Q'))
		{
			// Header of 3 ('q') or 4 ('Q') characters and 2 trailing characters around the data.
			int start = text[1] == 'Q' ? 4 : 3;
			// Data length is the total less header and 2 trailing characters: "$q" with 16 data
			// characters is 21 long, giving 16; a shorter text gives an empty array.
			int length = text.Length - start - 2;
			rawData = new byte[Math.Max(length, 0)];
			for (int i = 0; i < rawData.Length; i++)
			{
				rawData[i] = Convert.ToByte(text[start + i]);
			}
			// Memory pages are 4096 bytes: address 5000 is page 1, offset 904, so at most 3192
			// bytes are copied; an address past the last page copies nothing, but commandPending
			// is still set.
			uint page = memoryAddress / 4096u;
			if (page < memoryPages.Length)
			{
				int offset = (int)(memoryAddress % 4096u);
				Array.Copy(rawData, 0, memoryPages[page].GetData(), offset, Math.Min(rawData.Length, 4096 - offset));
			}
			commandPending = true;
		}
		else if (text.Length > 2 && text[0] == '$' && text[1] == 'C')
		{
			// A configuration frame (a stored preset, for instance) goes to its listeners whole.
			rawData = new byte[text.Length];
			for (int i = 0; i < rawData.Length; i++)
			{
				rawData[i] = Convert.ToByte(text[i]);
			}
			OnTriggerChanged(EventArgs.Empty);
		}
		else if (text.Length >= 18 && text[0] == '$' && (text[1] == '2' || text[1] == '3'))
		{
			if (text[1] == '2')
			{
				serialNumber = text.Substring(2, 16);
			}
			else
			{
				Tag = text.Substring(2, 16);
			}
		}
		else if (text.Length >= 18 && text[0] == '$' && text[1] == '^')
		{
			// The 16 challenge bytes start right after "$^".
			byte[] challenge = new byte[16];
			for (int i = 0; i < challenge.Length; i++)
			{
				challenge[i] = Convert.ToByte(text[2 + i]);
			}
			challengeBytes = challenge;
		}
		else
		{
			// DeviceName takes every unclaimed text, including the trace and diagnostic strings
			// ReadLoop queues.
			DeviceName = text;
			// A line no frame rule claims (a bootloader report or an error, for instance) goes to
			// the listeners and the log as it is, then they re-check their state.
			LogMessage2(text);
			Log(text, false);
			OnLevelChanged(EventArgs.Empty);
		}
	}
}
