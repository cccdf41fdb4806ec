namespace MessagePack {

	using global::System;
	using global::System.Buffers;
	using global::System.Collections.Generic;
	using global::MessagePack;

	/// <summary>Resolver, Formatter, Extension and Extension Formatter collection.</summary>
	internal partial class GeneratedMessagePackResolver : global::MessagePack.IFormatterResolver
	{
		internal partial class Welbelio
		{
			internal partial class Glow
			{
				internal partial class SDK
				{
					internal partial class Hologram
					{

						internal sealed partial class PackedHologramHeaderFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.Hologram.PackedHologramHeader>
						{

							public global::Welbelio.Glow.SDK.Hologram.PackedHologramHeader Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
							{
								if (reader.TryReadNil())
								{
									return null;
								}

								options.Security.DepthStep(ref reader);
								var formatterResolver = options.Resolver;
								var length = reader.ReadMapHeader();
								var result = new global::Welbelio.Glow.SDK.Hologram.PackedHologramHeader();

								for (int i = 0; i < length; i++)
								{
									var stringKey = global::MessagePack.Internal.CodeGenHelpers.ReadStringSpan(ref reader);
									switch (stringKey.Length)
									{
										case 5:
										if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) == 495655676998ul)
										{
											result.Flags = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.Hologram.PackedHologramHeader.HeaderFlags>().Deserialize(ref reader, options);
											continue;
										}
										break;

										case 11:
										if (global::System.MemoryExtensions.SequenceEqual<byte>(stringKey, GetSpan_PayloadSize().Slice(1)))
										{
											result.PayloadSize = reader.ReadInt32();
											continue;
										}
										break;

										case 12:
										if (global::System.MemoryExtensions.SequenceEqual<byte>(stringKey, GetSpan_DeploymentId().Slice(1)))
										{
											result.DeploymentId = reader.ReadInt64();
											continue;
										}
										break;

										case 13:
										if (global::System.MemoryExtensions.SequenceEqual<byte>(stringKey, GetSpan_EmbeddedFiles().Slice(1)))
										{
											result.EmbeddedFiles = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.Dictionary<global::System.String, global::Welbelio.Glow.SDK.Hologram.PackedHologramHeader.EmbeddedFileInfo>>().Deserialize(ref reader, options);
											continue;
										}
										break;

										case 17:
										if (global::System.MemoryExtensions.SequenceEqual<byte>(stringKey, GetSpan_DeploymentVersion().Slice(1)))
										{
											result.DeploymentVersion = reader.ReadUInt64();
											continue;
										}
										break;

										case 19:
										if (global::System.MemoryExtensions.SequenceEqual<byte>(stringKey, GetSpan_PackedFormatVersion().Slice(1)))
										{
											result.PackedFormatVersion = reader.ReadInt32();
											continue;
										}
										break;

										case 20:
										if (global::System.MemoryExtensions.SequenceEqual<byte>(stringKey, GetSpan_HologramSizeUnPacked().Slice(1)))
										{
											result.HologramSizeUnPacked = reader.ReadInt32();
											continue;
										}
										break;
									}

									reader.Skip();
								}

								reader.Depth--;
								return result;
							}

						}
					}

					internal partial class HologramDescriptors
					{
						internal class FileInfo
						{
							internal sealed class HeaderKVFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.HologramDescriptors.FileInfo.HeaderKV>
							{
								public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Welbelio.Glow.SDK.HologramDescriptors.FileInfo.HeaderKV value, global::MessagePack.MessagePackSerializerOptions options)
								{
									if (value == null)
									{
										writer.WriteNil();
										return;
									}

									IFormatterResolver formatterResolver = options.Resolver;
									writer.WriteArrayHeader(2);
									formatterResolver.GetFormatterWithVerify<global::System.String>().Serialize(ref writer, value.Key, options);
									formatterResolver.GetFormatterWithVerify<global::System.String>().Serialize(ref writer, value.Value, options);
								}

								public global::Welbelio.Glow.SDK.HologramDescriptors.FileInfo.HeaderKV Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
								{
									if (reader.TryReadNil())
									{
										return null;
									}

									options.Security.DepthStep(ref reader);
									var formatterResolver = options.Resolver;
									var length = reader.ReadArrayHeader();
									var result = new global::Welbelio.Glow.SDK.HologramDescriptors.FileInfo.HeaderKV();

									for (int i = 0; i < length; i++)
									{
										switch (i)
										{
											case 0:
												result.Key = formatterResolver.GetFormatterWithVerify<global::System.String>().Deserialize(ref reader, options);
												break;
											case 1:
												result.Value = formatterResolver.GetFormatterWithVerify<global::System.String>().Deserialize(ref reader, options);
												break;
											default:
												reader.Skip();
												break;
										}
									}

									reader.Depth--;
									return result;
								}
							}

							internal sealed class eFlagsFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.HologramDescriptors.FileInfo.eFlags>
							{
								public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Welbelio.Glow.SDK.HologramDescriptors.FileInfo.eFlags value, global::MessagePack.MessagePackSerializerOptions options)
								{
									writer.Write((int)value);
								}

								public global::Welbelio.Glow.SDK.HologramDescriptors.FileInfo.eFlags Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
								{
									return (global::Welbelio.Glow.SDK.HologramDescriptors.FileInfo.eFlags)reader.ReadInt32();
								}
							}

						}
						internal partial class Firefly
						{
							internal sealed class ActionDescriptorFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ActionDescriptor>
							{
								static ReadOnlySpan<byte> GetSpan_Info() => new byte[]{164, 73, 110, 102, 111};
								public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ActionDescriptor value, global::MessagePack.MessagePackSerializerOptions options)
								{
									if (value == null)
									{
										writer.WriteNil();
										return;
									}

									IFormatterResolver formatterResolver = options.Resolver;
									writer.WriteMapHeader(1);
									writer.WriteRaw(GetSpan_Info());
									formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.HologramDescriptors.Prism.RestRoute>().Serialize(ref writer, value.Info, options);
								}

								public global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ActionDescriptor Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
								{
									if (reader.TryReadNil())
									{
										return null;
									}

									options.Security.DepthStep(ref reader);
									var formatterResolver = options.Resolver;
									var length = reader.ReadMapHeader();
									var result = new global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ActionDescriptor();

									for (int i = 0; i < length; i++)
									{
										var stringKey = global::MessagePack.Internal.CodeGenHelpers.ReadStringSpan(ref reader);
										switch (stringKey.Length)
										{
											case 4:
												if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) == 1868983881ul)
												{
													result.Info = formatterResolver.GetFormatterWithVerify<global::Welbelio.Glow.SDK.HologramDescriptors.Prism.RestRoute>().Deserialize(ref reader, options);
													continue;
												}
												break;
										}

										reader.Skip();
									}

									reader.Depth--;
									return result;
								}
							}

							internal sealed partial class AppFeatureFlagDescriptorFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.AppFeatureFlagDescriptor>
							{
								static ReadOnlySpan<byte> GetSpan_Key() => new byte[]{163, 75, 101, 121};
								static ReadOnlySpan<byte> GetSpan_Kind() => new byte[]{164, 84, 121, 112, 101};
								static ReadOnlySpan<byte> GetSpan_Scope() => new byte[]{165, 83, 99, 111, 112, 101};
								static ReadOnlySpan<byte> GetSpan_Title() => new byte[]{165, 84, 105, 116, 108, 101};
								static ReadOnlySpan<byte> GetSpan_Description() => new byte[]{171, 68, 101, 115, 99, 114, 105, 112, 116, 105, 111, 110};
								static ReadOnlySpan<byte> GetSpan_Category() => new byte[]{168, 67, 97, 116, 101, 103, 111, 114, 121};
								static ReadOnlySpan<byte> GetSpan_Group() => new byte[]{165, 71, 114, 111, 117, 112};
								static ReadOnlySpan<byte> GetSpan_Order() => new byte[]{165, 79, 114, 100, 101, 114};
								static ReadOnlySpan<byte> GetSpan_DefaultValue() => new byte[]{172, 68, 101, 102, 97, 117, 108, 116, 86, 97, 108, 117, 101};
								static ReadOnlySpan<byte> GetSpan_MinValue() => new byte[]{168, 77, 105, 110, 86, 97, 108, 117, 101};
								static ReadOnlySpan<byte> GetSpan_MaxValue() => new byte[]{168, 77, 97, 120, 86, 97, 108, 117, 101};
								static ReadOnlySpan<byte> GetSpan_Lines() => new byte[]{165, 76, 105, 110, 101, 115};
								static ReadOnlySpan<byte> GetSpan_ExtraData() => new byte[]{169, 69, 120, 116, 114, 97, 68, 97, 116, 97};
								static ReadOnlySpan<byte> GetSpan_CurrentValue() => new byte[]{172, 67, 117, 114, 114, 101, 110, 116, 86, 97, 108, 117, 101};
								static ReadOnlySpan<byte> GetSpan_CurrentValueEditDate() => new byte[]{180, 67, 117, 114, 114, 101, 110, 116, 86, 97, 108, 117, 101, 69, 100, 105, 116, 68, 97, 116, 101};
							}

							internal class ServiceDescriptor
							{
								internal sealed class ContainerOptionsDescriptorFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceDescriptor.ContainerOptionsDescriptor>
								{
									static ReadOnlySpan<byte> GetSpan_Image() => new byte[]{165, 73, 109, 97, 103, 101};
									static ReadOnlySpan<byte> GetSpan_Limits_CPU() => new byte[]{170, 76, 105, 109, 105, 116, 115, 95, 67, 80, 85};
									static ReadOnlySpan<byte> GetSpan_Limits_Memory() => new byte[]{173, 76, 105, 109, 105, 116, 115, 95, 77, 101, 109, 111, 114, 121};
									static ReadOnlySpan<byte> GetSpan_Limits_Storage() => new byte[]{174, 76, 105, 109, 105, 116, 115, 95, 83, 116, 111, 114, 97, 103, 101};
									static ReadOnlySpan<byte> GetSpan_Requests_CPU() => new byte[]{172, 82, 101, 113, 117, 101, 115, 116, 115, 95, 67, 80, 85};
									static ReadOnlySpan<byte> GetSpan_Requests_Memory() => new byte[]{175, 82, 101, 113, 117, 101, 115, 116, 115, 95, 77, 101, 109, 111, 114, 121};
									static ReadOnlySpan<byte> GetSpan_Requests_Storage() => new byte[]{176, 82, 101, 113, 117, 101, 115, 116, 115, 95, 83, 116, 111, 114, 97, 103, 101};
									public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceDescriptor.ContainerOptionsDescriptor value, global::MessagePack.MessagePackSerializerOptions options)
									{
										if (value == null)
										{
											writer.WriteNil();
											return;
										}

										IFormatterResolver formatterResolver = options.Resolver;
										writer.WriteMapHeader(7);
										writer.WriteRaw(GetSpan_Image());
										formatterResolver.GetFormatterWithVerify<global::System.String>().Serialize(ref writer, value.Image, options);
										writer.WriteRaw(GetSpan_Limits_CPU());
										formatterResolver.GetFormatterWithVerify<global::System.Nullable<float>>().Serialize(ref writer, value.Limits_CPU, options);
										writer.WriteRaw(GetSpan_Limits_Memory());
										formatterResolver.GetFormatterWithVerify<global::System.String>().Serialize(ref writer, value.Limits_Memory, options);
										writer.WriteRaw(GetSpan_Limits_Storage());
										formatterResolver.GetFormatterWithVerify<global::System.String>().Serialize(ref writer, value.Limits_Storage, options);
										writer.WriteRaw(GetSpan_Requests_CPU());
										formatterResolver.GetFormatterWithVerify<global::System.Nullable<float>>().Serialize(ref writer, value.Requests_CPU, options);
										writer.WriteRaw(GetSpan_Requests_Memory());
										formatterResolver.GetFormatterWithVerify<global::System.String>().Serialize(ref writer, value.Requests_Memory, options);
										writer.WriteRaw(GetSpan_Requests_Storage());
										formatterResolver.GetFormatterWithVerify<global::System.String>().Serialize(ref writer, value.Requests_Storage, options);
									}

									public global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceDescriptor.ContainerOptionsDescriptor Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
									{
										if (reader.TryReadNil())
										{
											return null;
										}

										options.Security.DepthStep(ref reader);
										var formatterResolver = options.Resolver;
										var length = reader.ReadMapHeader();
										var result = new global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceDescriptor.ContainerOptionsDescriptor();

										for (int i = 0; i < length; i++)
										{
											var stringKey = global::MessagePack.Internal.CodeGenHelpers.ReadStringSpan(ref reader);
											switch (stringKey.Length)
											{
												case 5:
													if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) == 435526135113ul)
													{
														result.Image = formatterResolver.GetFormatterWithVerify<global::System.String>().Deserialize(ref reader, options);
														continue;
													}
													break;

												case 10:
													if (global::System.MemoryExtensions.SequenceEqual<byte>(stringKey, GetSpan_Limits_CPU().Slice(1)))
													{
														result.Limits_CPU = formatterResolver.GetFormatterWithVerify<global::System.Nullable<float>>().Deserialize(ref reader, options);
														continue;
													}
													break;

												case 13:
													if (global::System.MemoryExtensions.SequenceEqual<byte>(stringKey, GetSpan_Limits_Memory().Slice(1)))
													{
														result.Limits_Memory = formatterResolver.GetFormatterWithVerify<global::System.String>().Deserialize(ref reader, options);
														continue;
													}
													break;

												case 14:
													if (global::System.MemoryExtensions.SequenceEqual<byte>(stringKey, GetSpan_Limits_Storage().Slice(1)))
													{
														result.Limits_Storage = formatterResolver.GetFormatterWithVerify<global::System.String>().Deserialize(ref reader, options);
														continue;
													}
													break;

												case 12:
													if (global::System.MemoryExtensions.SequenceEqual<byte>(stringKey, GetSpan_Requests_CPU().Slice(1)))
													{
														result.Requests_CPU = formatterResolver.GetFormatterWithVerify<global::System.Nullable<float>>().Deserialize(ref reader, options);
														continue;
													}
													break;

												case 15:
													if (global::System.MemoryExtensions.SequenceEqual<byte>(stringKey, GetSpan_Requests_Memory().Slice(1)))
													{
														result.Requests_Memory = formatterResolver.GetFormatterWithVerify<global::System.String>().Deserialize(ref reader, options);
														continue;
													}
													break;

												case 16:
													if (global::System.MemoryExtensions.SequenceEqual<byte>(stringKey, GetSpan_Requests_Storage().Slice(1)))
													{
														result.Requests_Storage = formatterResolver.GetFormatterWithVerify<global::System.String>().Deserialize(ref reader, options);
														continue;
													}
													break;
											}

											reader.Skip();
										}

										reader.Depth--;
										return result;
									}
								}

								internal sealed class DockerOptionsDescriptorFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceDescriptor.DockerOptionsDescriptor>
								{
									static ReadOnlySpan<byte> GetSpan_Image() => new byte[]{165, 73, 109, 97, 103, 101};
									static ReadOnlySpan<byte> GetSpan_Network() => new byte[]{167, 78, 101, 116, 119, 111, 114, 107};
									static ReadOnlySpan<byte> GetSpan_Ports() => new byte[]{165, 80, 111, 114, 116, 115};
									public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceDescriptor.DockerOptionsDescriptor value, global::MessagePack.MessagePackSerializerOptions options)
									{
										if (value == null)
										{
											writer.WriteNil();
											return;
										}

										IFormatterResolver formatterResolver = options.Resolver;
										writer.WriteMapHeader(3);
										writer.WriteRaw(GetSpan_Image());
										formatterResolver.GetFormatterWithVerify<global::System.String>().Serialize(ref writer, value.Image, options);
										writer.WriteRaw(GetSpan_Network());
										formatterResolver.GetFormatterWithVerify<global::System.String>().Serialize(ref writer, value.Network, options);
										writer.WriteRaw(GetSpan_Ports());
										formatterResolver.GetFormatterWithVerify<global::System.String>().Serialize(ref writer, value.Ports, options);
									}

									public global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceDescriptor.DockerOptionsDescriptor Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
									{
										if (reader.TryReadNil())
										{
											return null;
										}

										options.Security.DepthStep(ref reader);
										var formatterResolver = options.Resolver;
										var length = reader.ReadMapHeader();
										var result = new global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceDescriptor.DockerOptionsDescriptor();

										for (int i = 0; i < length; i++)
										{
											var stringKey = global::MessagePack.Internal.CodeGenHelpers.ReadStringSpan(ref reader);
											switch (stringKey.Length)
											{
												case 5:
												{
													var key = global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey);
													if (key == 435526135113ul)
													{
														result.Image = formatterResolver.GetFormatterWithVerify<global::System.String>().Deserialize(ref reader, options);
														continue;
													}
													if (key == 495874895696ul)
													{
														result.Ports = formatterResolver.GetFormatterWithVerify<global::System.String>().Deserialize(ref reader, options);
														continue;
													}
													break;
												}

												case 7:
													if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) == 30243645579093326ul)
													{
														result.Network = formatterResolver.GetFormatterWithVerify<global::System.String>().Deserialize(ref reader, options);
														continue;
													}
													break;
											}

											reader.Skip();
										}

										reader.Depth--;
										return result;
									}
								}

								internal sealed class KubernetesOptionsDescriptorFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceDescriptor.KubernetesOptionsDescriptor>
								{
									static ReadOnlySpan<byte> GetSpan_Image() => new byte[]{165, 73, 109, 97, 103, 101};
									static ReadOnlySpan<byte> GetSpan_ImagePullPolicy() => new byte[]{175, 73, 109, 97, 103, 101, 80, 117, 108, 108, 80, 111, 108, 105, 99, 121};
									static ReadOnlySpan<byte> GetSpan_Replicas() => new byte[]{168, 82, 101, 112, 108, 105, 99, 97, 115};
									static ReadOnlySpan<byte> GetSpan_Ports() => new byte[]{165, 80, 111, 114, 116, 115};
									public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceDescriptor.KubernetesOptionsDescriptor value, global::MessagePack.MessagePackSerializerOptions options)
									{
										if (value == null)
										{
											writer.WriteNil();
											return;
										}

										IFormatterResolver formatterResolver = options.Resolver;
										writer.WriteMapHeader(4);
										writer.WriteRaw(GetSpan_Image());
										__ImageCustomFormatter__.Serialize(ref writer, value.Image, options);
										writer.WriteRaw(GetSpan_ImagePullPolicy());
										__ImagePullPolicyCustomFormatter__.Serialize(ref writer, value.ImagePullPolicy, options);
										writer.WriteRaw(GetSpan_Replicas());
										formatterResolver.GetFormatterWithVerify<global::System.Nullable<global::System.Int32>>().Serialize(ref writer, value.Replicas, options);
										writer.WriteRaw(GetSpan_Ports());
										formatterResolver.GetFormatterWithVerify<global::System.String>().Serialize(ref writer, value.Ports, options);
									}

									public global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceDescriptor.KubernetesOptionsDescriptor Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
									{
										if (reader.TryReadNil())
										{
											return null;
										}

										options.Security.DepthStep(ref reader);
										var formatterResolver = options.Resolver;
										var length = reader.ReadMapHeader();
										var result = new global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceDescriptor.KubernetesOptionsDescriptor();

										for (int i = 0; i < length; i++)
										{
											var stringKey = global::MessagePack.Internal.CodeGenHelpers.ReadStringSpan(ref reader);
											switch (stringKey.Length)
											{
												case 5:
												{
													var key = global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey);
													if (key == 435526135113ul)
													{
														result.Image = __ImageCustomFormatter__.Deserialize(ref reader, options);
														continue;
													}
													if (key == 495874895696ul)
													{
														result.Ports = formatterResolver.GetFormatterWithVerify<global::System.String>().Deserialize(ref reader, options);
														continue;
													}
													break;
												}

												case 15:
													if (global::System.MemoryExtensions.SequenceEqual<byte>(stringKey, GetSpan_ImagePullPolicy().Slice(1)))
													{
														result.ImagePullPolicy = __ImagePullPolicyCustomFormatter__.Deserialize(ref reader, options);
														continue;
													}
													break;

												case 8:
													if (global::MessagePack.Internal.AutomataKeyGen.GetKey(ref stringKey) == 8314035691544667474ul)
													{
														result.Replicas = formatterResolver.GetFormatterWithVerify<global::System.Nullable<global::System.Int32>>().Deserialize(ref reader, options);
														continue;
													}
													break;
											}

											reader.Skip();
										}

										reader.Depth--;
										return result;
									}

									readonly global::MessagePack.Formatters.StringInterningFormatter __ImageCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();
									readonly global::MessagePack.Formatters.StringInterningFormatter __ImagePullPolicyCustomFormatter__ = new global::MessagePack.Formatters.StringInterningFormatter();
								}

								internal sealed class eFlagsFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceDescriptor.eFlags>
								{
									public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceDescriptor.eFlags value, global::MessagePack.MessagePackSerializerOptions options)
									{
										writer.Write((int)value);
									}

									public global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceDescriptor.eFlags Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
									{
										return (global::Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceDescriptor.eFlags)reader.ReadInt32();
									}
								}

							}

						}
					}
				}
			}
		}
	}
}
