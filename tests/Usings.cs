global using System.Linq;
global using UnityEngine;
global using UnityEngine.SceneManagement;
global using Xunit;
global using static Scene;
