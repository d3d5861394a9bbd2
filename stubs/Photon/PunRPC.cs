// A plain stand-in for Photon's client: the mark on the methods that remote calls may reach.
using System;

[AttributeUsage (AttributeTargets.Method)]
public class PunRPC : Attribute
{
}
