/*
 * Holds options for a performance-loop analyzer, read from the PerformanceLoopAnalyzerConfig
 * section. It adds built-in type names and namespace prefixes to the configured dictionaries. It
 * answers whether a type symbol counts, either by its simple name or by its containing namespace's
 * prefix.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Microsoft.CodeAnalysis;
using Norrador.Core.Analyzers.Abstractions.AdditionalOptions;
using Norrador.Core.Analyzers.Extensions;
using Norrador.Core.Analyzers.Models.Options;

namespace Norrador.Core.Analyzers.Services
{
	public class PerformanceLoopConfigProvider : AbstractAdditionalOptionsProvider<PerformanceLoopAnalyzerModel>
	{
		/// <summary>
		/// These are matched against the symbol's simple Name, so IMongoCollection&lt;T&gt; matches
		/// IMongoCollection, in any namespace.
		/// </summary>
		private readonly string[] _predefinedTypes = new[]
		{
			"HttpClient",
			"INorradorHttpClient",
			"ICryptographicMessageSyntaxV1",
			"DbContext",
			"IMongoDatabase",
			"IMongoCollection",
			"ISequenceGeneratorClient",
			"ITessaClientApi"
		};

		private readonly string[] _predefinedNamespaces = new[]
		{
			"Norrador.Core.Elastic",
			"Norrador.Core.FileStorage",
			"Norrador.Core.MongoDB"
		};

		protected override string SectionName => "PerformanceLoopAnalyzerConfig";

		/// <summary>
		/// It is sealed because the constructor calls it, so a derived class cannot change what
		/// runs during construction.
		/// </summary>
		protected sealed override void OnPostInitializeAction()
		{
			ConcatPredefinedTo(Options.Types, _predefinedTypes);
			ConcatPredefinedTo(Options.Namespaces, _predefinedNamespaces);
		}

		public PerformanceLoopConfigProvider()
		{
			OnPostInitializeAction();
		}
		public bool IsExpectedType(ITypeSymbol typeSymbol)
		{
			if (typeSymbol == null)
			{
				return false;
			}

			// Only the simple name is checked here, so any type called DbContext matches, whatever
			// its namespace.
			if (Options.Types.ContainsKey(typeSymbol.Name))
			{
				return true;
			}

			string containingNamespace = typeSymbol.ContainingNamespace?.ToString();
			// This is an ordinal prefix match, so "Norrador.Core.MongoDB" also covers
			// "Norrador.Core.MongoDBX". The global namespace's string form is never compared
			// against the prefixes.
			return containingNamespace.IsNotNullOrEmpty() && Options.Namespaces.Any(x => containingNamespace.StartsWith(x.Key, StringComparison.Ordinal));
		}

		private static void ConcatPredefinedTo(ConcurrentDictionary<string, bool> dictionary, IEnumerable<string> predefinedNames)
		{
			foreach (var item in predefinedNames)
			{
				// TryAdd leaves keys that are already present, and their values, unchanged.
				// Built-in names that are also configured are therefore not added twice.
				dictionary.TryAdd(item, true);
			}
		}
	}
}
