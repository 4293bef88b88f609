/*
 * An empty type that, as a MarshalByRefObject, is reached by reference through remoting proxies.
 */
using System;

namespace Nemesis
{
    public class RP1210MockServer : MarshalByRefObject
    {
    }
}
