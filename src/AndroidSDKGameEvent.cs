/*
 * Callback delegate types for SDK game events, with or without an argument.
 */
using LitJson;

public delegate void AndroidSDKGameEvent();
public delegate void AndroidSDKGameEvent<T>(T obj);
