using UnityEngine;
using Xunit;

public class PlayTest : GameTest
{}
