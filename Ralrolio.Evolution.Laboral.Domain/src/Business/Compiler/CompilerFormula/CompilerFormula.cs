/*
 * Evaluates arithmetic expressions over decimal literals and bracketed references to salary
 * concepts, day and hour variables, listing variables and other stored formulas. The constructor
 * splits the text into tokens and validates them, throwing one ParseException that lists every
 * problem found. Execute then resolves each reference to a decimal against the given payroll
 * calculation or salary, reorders the tokens into postfix with the shunting-yard method, and
 * evaluates that postfix with a list used as a stack. Tokens, Postfix and OperatorStack are
 * instance state filled in that order, so construction always comes before Execute. Nested stored
 * formulas are evaluated by fresh instances that carry the codes of the formulas already being
 * evaluated.
 */
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Exceptions;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Laboral.Domain.Business.Helpers;
using Ralrolio.Evolution.Laboral.Domain.Business.Implementations;
using Ralrolio.Evolution.Laboral.Domain.Business.Implementations.ColumnaPlantillaCalculator;
using Ralrolio.Evolution.Laboral.Domain.Business.Implementations.ConceptoCalculators;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
using Microsoft.CSharp;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Compiler.CompilerFormula
{
    /// <summary>
    /// Holds one tokenized expression and the working lists that Execute fills from it.
    /// </summary>
    public class CompilerFormula
    {
        
        /// <summary>
        /// Optional. When null, [F_n] stored-formula references cannot be resolved, so Parse
        /// rejects them, and the listing-variable calculator receives null.
        /// </summary>
        private IRepositoryFactory RepositoryFactory { get; set; }

        private CalculoImportesCostesNominaHelper CalculoImportesCostesNominaHelper { get; set; }

        /// <summary>
        /// Operator table from InitializeOperators. IsOperator and OperatorFromString look symbols
        /// up here by exact representation.
        /// </summary>
        private List<Operator> Operators { get; set; }

        /// <summary>
        /// Output of Parse in postfix order: resolved operand values as decimal strings, plus
        /// operator symbols.
        /// </summary>
        private List<string> Postfix { get; set; }

        /// <summary>
        /// Tokens from Tokenize: numbers, bracketed references kept with their brackets such as
        /// "[F_12]", operators and single parentheses.
        /// </summary>
        private List<string> Tokens { get; set; }

        /// <summary>
        /// Shunting-yard working stack of operators and "(", used by Parse and PopOperators.
        /// </summary>
        private Stack<string> OperatorStack { get; set; }

        /// <summary>
        /// Codes of the stored formulas whose evaluation encloses this instance.
        /// GetValueFromFormula refuses to enter any of them again. It is empty for a top-level
        /// instance.
        /// </summary>
        private HashSet<int> FormulasEnCurso { get; set; }

        /// <summary>
        /// Construction does all lexical and validation work, so an invalid expression throws
        /// ParseException here, before any payroll data is needed. InitializeOperators must run
        /// before Tokenize because both Tokenize and ParseTokens query Operators.
        /// </summary>
        public CompilerFormula(string expression, IRepositoryFactory repositoryFactory = null)
        {
            
            RepositoryFactory = repositoryFactory;
            
            CalculoImportesCostesNominaHelper = new CalculoImportesCostesNominaHelper();
            Postfix = new List<string>();
            Tokens = new List<string>();
            OperatorStack = new Stack<string>();
            FormulasEnCurso = new HashSet<int>();
            InitializeOperators();
            Tokenize(expression);
        }

        /// <summary>
        /// Precedence ranks binding strength. ^ and % (4) bind tighter than * and / (3), which bind
        /// tighter than + and - (2). Only ^ is right-associative.
        /// </summary>
        private void InitializeOperators()
        {
            Operators = new List<Operator>();
            Operators.Add(new Operator("+", 2, Associativities.Left));
            Operators.Add(new Operator("-", 2, Associativities.Left));
            Operators.Add(new Operator("*", 3, Associativities.Left));
            Operators.Add(new Operator("/", 3, Associativities.Left));
            Operators.Add(new Operator("^", 4, Associativities.Right));
            Operators.Add(new Operator("%", 4, Associativities.Left));
        }

        /// <summary>
        /// Walks the text one character at a time with two buffers. strTmp collects number
        /// characters (digits and comma), and strTmp2 collects a bracketed reference from "["
        /// through "]". Operators, parentheses and spaces flush whichever buffer is pending. For
        /// "[5_A]*2,5" the tokens are "[5_A]", "*" and "2,5".
        /// </summary>
        private void Tokenize(string expression)
        {
            var strTmp = string.Empty;
            var strTmp2 = string.Empty;

            foreach (var car in expression)
            {
                // This only applies while no number is being read. A "[" opens a reference, and
                // once it is open every reference character, including "(", ")", "%" and ".", is
                // appended until "]" closes and emits it. A "[" straight after a digit, as in
                // "5[", skips this and ends in the exception below.
                if (this.IsVariable(car.ToString()) && string.IsNullOrEmpty(strTmp))
                {
                    if (string.IsNullOrEmpty(strTmp2) && car == '[' || !string.IsNullOrEmpty(strTmp2) && (strTmp2.Contains("[") || strTmp2.Contains("]")))
                    {
                        strTmp2 += car.ToString();
                        if ((strTmp2.Contains("]")))
                        {
                            Tokens.Add(strTmp2);
                            strTmp2 = string.Empty;
                        }
                        continue;
                    }
                }
                // An operator or parenthesis outside an open reference ends the pending number or
                // reference and becomes its own token. Inside an open reference, "(" and ")" never
                // get here because they were appended above, while "+", "-", "*", "/" and "^" fall
                // through to the exception.
                if (this.IsOperator(car.ToString()) && !strTmp2.Contains("[") && !strTmp2.Contains("]") || (this.IsOperator(car.ToString()) && strTmp2.Contains("[") && strTmp2.Contains("]") )|| "()".Contains(car.ToString()))
                {
                    if (!string.IsNullOrEmpty(strTmp))
                    {
                        Tokens.Add(strTmp);
                        strTmp = string.Empty;
                    }
                    if (!string.IsNullOrEmpty(strTmp2))
                    {
                        Tokens.Add(strTmp2);
                        strTmp2 = string.Empty;
                    }
                    Tokens.Add(car.ToString());
                }
                else if (car == ' ')
                {
                    // A space only separates tokens by flushing both buffers. A space inside
                    // brackets therefore emits the partial reference, such as "[a", and the next
                    // letter then fails as a character outside brackets.
                    if (!string.IsNullOrEmpty(strTmp))
                    {
                        Tokens.Add(strTmp);
                        strTmp = string.Empty;
                    }
                    if (!string.IsNullOrEmpty(strTmp2))
                    {
                        Tokens.Add(strTmp2);
                        strTmp2 = string.Empty;
                    }
                }
                else if (this.IsNumber(car.ToString()) && !strTmp2.Contains("[") && !strTmp2.Contains("]"))
                {
                    // Digits and the comma accumulate into one numeric token. The comma stays in
                    // the text, and decimal.TryParse decides later whether the token is a valid
                    // number.
                    strTmp += car.ToString();
                }
                else
                {
                    // Any other character, such as a letter or "." outside brackets, stops
                    // tokenizing at once, unlike ParseTokens, which gathers all its errors first.
                    throw new ParseException(string.Format(ResourceProviderFactory.TranslateLabel("InesperadoCaracter"), car.ToString()));
                }
            }
            // Flushes the buffers at end of input. An unterminated reference such as "[5" is
            // emitted as it stands, and since later steps strip brackets before reading a code, it
            // is resolved like "[5]".
            if (!string.IsNullOrEmpty(strTmp))
            {
                Tokens.Add(strTmp);
            }
            if (!string.IsNullOrEmpty(strTmp2))
            {
                Tokens.Add(strTmp2);
            }

            // Validation is the last step of tokenizing, so the constructor throws before Execute
            // can be called.
            ParseTokens();
        }

        /// <summary>
        /// Checks the token sequence without touching payroll data and collects every problem into
        /// one message before throwing. preToken is non-empty only when the previous token was an
        /// operator, which is how two operators in a row are caught. Parentheses and lone bracket
        /// tokens are only counted, so their order, as in ")(", is not checked here.
        /// </summary>
        private void ParseTokens()
        {
            var value = 0m;
            var msgError = string.Empty;
            var numOfParAbiertos = 0;
            var numOfParCerrados = 0;
            var numOfCorAbiertos = 0;
            var numOfCorCerrados = 0;
            var preToken = string.Empty;
            foreach (var token in Tokens)
            {
                // IndexOf returns the first position of an equal string, so this test is true for
                // the first token and for any later repeat of its text.
                if (Tokens.IndexOf(token) == 0)
                {
                    //No puede empezar el token por operador:
                    if (this.IsOperator(token))
                    {
                        msgError += string.Format(ResourceProviderFactory.TranslateLabel("InesperadoOperador"), token) + Environment.NewLine;

                    }
                }
                //Si es un numero pero no un decimal:
                if (this.IsNumber(token) && !decimal.TryParse(token, out value))
                {
                    // IsNumber tests whether the token occurs within "0123456789,", so it is true
                    // for "," or "123" but false for "13", which is then accepted further down by
                    // ExistVariableCalcule. A lone "," reaches this error.
                    msgError += string.Format(ResourceProviderFactory.TranslateLabel("InesperadoValorNumerico"), token) + Environment.NewLine;
                }
                else if (this.IsNumber(token) && decimal.TryParse(token, out value))
                {
                    // A valid number clears preToken, so an operator may follow it.
                    preToken = string.Empty;
                    continue;
                }
                else if (token.Equals("("))
                {
                    // Parentheses and standalone bracket tokens are only tallied here; the totals
                    // are compared after the loop.
                    numOfParAbiertos++;
                }
                else if (token.Equals(")"))
                {
                    numOfParCerrados++;
                }
                else if (token.Equals("["))
                {
                    numOfCorAbiertos++;
                }
                else if (token.Equals("]"))
                {
                    numOfCorCerrados++;
                }
                else if (this.IsOperator(token) && !string.IsNullOrEmpty(preToken))
                {
                    //No puede venir un operador justo después de otro operador:
                    msgError += string.Format(ResourceProviderFactory.TranslateLabel("InesperadoOperador"), token) + Environment.NewLine;
                }
                else if (this.IsOperator(token) && string.IsNullOrEmpty(preToken))
                {
                    // The first operator after a non-operator is remembered, so a second
                    // consecutive one is reported by the branch above. The continue skips the
                    // reset at the bottom of the loop.
                    preToken += token;
                    continue;
                }
                else if (!this.ExistVariableCalcule(token))
                {
                    // Any other token must have a form that ExistVariableCalcule recognises.
                    // Whether a stored formula with that code really exists is only found out when
                    // Parse resolves it.
                    msgError += string.Format(ResourceProviderFactory.TranslateLabel("InesperadaVariableCalculo"), token) + Environment.NewLine;
                }
                // Parentheses, brackets, references and reported tokens all reset preToken, so
                // "5+(-2)" passes this check.
                preToken = string.Empty;
            }
            // Error de falta de especificacion:
            if (numOfParAbiertos != numOfParCerrados)
            {
                msgError += ResourceProviderFactory.TranslateLabel("InesperadoParentesis") + Environment.NewLine;
            }
            // Error de falta de especificacion:
            if (numOfCorAbiertos != numOfCorCerrados)
            {
                // Brackets inside a reference token are not counted. Only standalone tokens equal
                // to "[" or "]" affect these totals.
                msgError += ResourceProviderFactory.TranslateLabel("InesperadoCorchete") + Environment.NewLine;
            }
            // Lanzar error de parse
            if (!string.IsNullOrEmpty(msgError))
            {
                // All collected messages leave in one exception, one per line.
                throw new ParseException(msgError);
            }
        }

        /// <summary>
        /// Converts Tokens to postfix in Postfix with the shunting-yard method, resolving every
        /// number and reference to a decimal on the way, so payroll data is read here rather than
        /// during evaluation. The flags and optional objects are passed unchanged to
        /// GetValueFromVariableCalcule.
        /// </summary>
        private void Parse(
            CalculoNominaBase calculo,
            bool finiquito = false,
            bool vacaciones = false,
            bool pagaExtra = false,
            bool garantia = false,
            Sueldo sueldo = null,
            DateTime? diaGarantia = null,
            ConceptoSalarialTrabajador concepto = null,
            bool importeTeorico = false)
        {
            var value = 0m;

            foreach (var token in Tokens)
            {
                if (IsOperator(token))
                {
                    // Moves the operators that must apply first from the stack to Postfix before
                    // the new one is pushed. For "2+3*4", the "*" finds "+" on top and pops
                    // nothing, so the output becomes 2 3 4 * +.
                    PopOperators(token);
                    OperatorStack.Push(token);
                }
                else if (token.Equals("("))
                {
                    OperatorStack.Push(token);
                }
                else if (token.Equals(")"))
                {
                    // Pops up to the matching "(" and then discards it. If no "(" is left, Peek on
                    // the empty stack throws InvalidOperationException.
                    while (OperatorStack.Peek() != "(")
                    {
                        Postfix.Add(OperatorStack.Pop());
                    }
                    OperatorStack.Pop();
                }
                else if (decimal.TryParse(token, out value))
                {
                    // Literals are re-emitted through value.ToString(), and Execute parses them
                    // back with decimal.TryParse, so both directions use the current culture.
                    Postfix.Add(value.ToString());
                }
                else if (GetValueFromVariableCalcule(out value,
                                                     token,
                                                     calculo,
                                                     finiquito,
                                                     vacaciones,
                                                     pagaExtra,
                                                     garantia,
                                                     sueldo,
                                                     diaGarantia,
                                                     concepto,
                                                     importeTeorico))
                {
                    // References are replaced by their resolved value, so Postfix holds only
                    // numbers, operators and any leftover "(".
                    Postfix.Add(value.ToString());
                }
                else
                {
                    // Reached for a reference that passed ExistVariableCalcule but resolved to
                    // nothing, for example an [F_n] code with no stored formula, or any [F_n] when
                    // RepositoryFactory is null.
                    throw new ParseException(string.Format(ResourceProviderFactory.TranslateLabel("InesperadoToken"), token));
                }
            }
            // Remaining operators are appended in stack order. A "(" still on the stack ends up in
            // Postfix and is rejected by Execute.
            while (OperatorStack.Count > 0)
            {
                Postfix.Add(OperatorStack.Pop());
            }
        }

        /// <summary>
        /// Public entry point. It builds Postfix through Parse with the given payroll context, then
        /// evaluates it left to right. When a salary concept code is resolved, calculoNominaBase
        /// takes priority over sueldo. Exceptions from Parse and from evaluation propagate, except
        /// those raised while evaluating a nested stored formula.
        /// </summary>
        public decimal Execute(
            CalculoNominaBase calculoNominaBase,
            bool finiquito = false,
            bool vacaciones = false,
            bool pagaExtra = false,
            bool garantia = false,
            Sueldo sueldo = null,
            DateTime? diaGarantia = null,
            ConceptoSalarialTrabajador concepto = null,
            bool importeTeorico = false)
        {
            this.Parse(calculoNominaBase,
                       finiquito,
                       vacaciones,
                       pagaExtra,
                       garantia,
                       sueldo,
                       diaGarantia,
                       concepto,
                       importeTeorico);
            var value = 0m;
            IList<decimal> postfixStackValues = new List<decimal>();
            foreach (var token in Postfix)
            {
                // Each number is pushed onto postfixStackValues. Each operator takes the top two
                // values, with the older one as the left operand.
                if (decimal.TryParse(token, out value))
                {
                    postfixStackValues.Add(value);
                }
                else if (IsOperator(token))
                {
                    var r = 0m;
                    switch (token)
                    {
                        case "+":
                            r = postfixStackValues[postfixStackValues.Count - 2] + postfixStackValues[postfixStackValues.Count - 1];
                            break;

                        case "-":
                            r = postfixStackValues[postfixStackValues.Count - 2] - postfixStackValues[postfixStackValues.Count - 1];
                            break;

                        case "*":
                            r = postfixStackValues[postfixStackValues.Count - 2] * postfixStackValues[postfixStackValues.Count - 1];
                            break;

                        case "/":
                            // Division by zero leaves r at 0 instead of throwing, so "5/0" yields
                            // 0.
                            if (postfixStackValues[postfixStackValues.Count - 1] != 0)
                            {
                                r = postfixStackValues[postfixStackValues.Count - 2] / postfixStackValues[postfixStackValues.Count - 1];
                            }
                            break;

                        case "%":
                            // The left operand is taken as a percentage of the right one, so
                            // "50%20" gives 50 / 100 * 20 = 10.
                            r = postfixStackValues[postfixStackValues.Count - 2] / 100 * postfixStackValues[postfixStackValues.Count - 1];
                            break;

                        case "^":
                            // Computed in double through Math.Pow, and Convert.ToDecimal throws
                            // OverflowException when the result is outside decimal's range or not
                            // a number. Because ^ is right-associative, "2^3^2" is 2^(3^2) = 512.
                            r = Convert.ToDecimal(Math.Pow(Convert.ToDouble(postfixStackValues[postfixStackValues.Count - 2]), Convert.ToDouble(postfixStackValues[postfixStackValues.Count - 1])));
                            break;

                        default:
                            // Only reachable if Operators holds a symbol with no case here.
                            throw new InvalidOperationException(string.Format(ResourceProviderFactory.TranslateLabel("TokenDesconocido"), token));
                    }
                    //Eliminar del stack los operandos y añadir su resultado
                    postfixStackValues.RemoveAt(postfixStackValues.Count - 2);
                    // After the element at Count - 2 is removed, the former top has shifted to
                    // Count - 1, so this second call removes the other operand. Swapping the two
                    // calls would remove the wrong entries.
                    postfixStackValues.RemoveAt(postfixStackValues.Count - 1);
                    //Añadir el resultado (por ejemplo para poder resolver una formula de formulas)
                    postfixStackValues.Add(r);
                }
                else if ("()".Contains(token))
                {
                    // A "(" that Parse left at the end of Postfix lands here.
                    throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("ParentesisDesiguales"));
                }
                else
                {
                    // Any other string stops evaluation.
                    throw new InvalidOperationException(string.Format(ResourceProviderFactory.TranslateLabel("NoCompilarExpresionTokenDesconocido"), token));
                }
            }
            // A well-formed expression leaves exactly one value; anything else returns 0. An empty
            // expression leaves none, and "5 6", which passes validation, leaves two.
            if (postfixStackValues.Count == 1)
            {
                return postfixStackValues[0];
            }
            return 0;
        }

        /// <summary>
        /// Defines a run-only dynamic assembly, a module and a public type, then returns a builder
        /// for a static, parameterless, void method named "WriteValue" with no body yet. The
        /// assembly and type builders come back through the out parameters.
        /// </summary>
        private static MethodBuilder CreateMethodBuilderCIL(out AssemblyBuilder asm, out TypeBuilder tpb)
        {
            var domain = AppDomain.CurrentDomain;
            var name = new AssemblyName { Name = "CalculatorExpression" };
            asm = domain.DefineDynamicAssembly(name, AssemblyBuilderAccess.Run);

            var module = asm.DefineDynamicModule("CalculatorExpressionModule");
            tpb = module.DefineType("ExpressionExecutor", TypeAttributes.Public);

            return tpb.DefineMethod("WriteValue", MethodAttributes.Static |
                                        MethodAttributes.Family |
                                        MethodAttributes.FamANDAssem);
        }

        /// <summary>
        /// Shunting-yard pop step: while the stack top is an operator that GreaterPrecedence says
        /// must apply before token, it moves to Postfix. A "(" on top maps to null and stops the
        /// loop, which keeps operators inside parentheses in place. For "8-3-2", the second "-"
        /// pops the first, giving 8 3 - 2 - = 3.
        /// </summary>
        private void PopOperators(string token)
        {
            var op = OperatorFromString(token);
            if (OperatorStack.Count == 0)
            {
                return;
            }
            // A ParseException from a stack entry that is neither an operator nor "(" ends the
            // popping without an error.
            try
            {
                var stackOp = OperatorFromString(OperatorStack.Peek());
                while (OperatorStack.Count > 0 && stackOp != null && GreaterPrecedence(stackOp, op))
                {
                    Postfix.Add(OperatorStack.Pop());
                    if (OperatorStack.Count == 0)
                    {
                        break;
                    }
                    stackOp = OperatorFromString(OperatorStack.Peek());
                }
            }
            catch (ParseException)
            {
                
            }
        }

        /// <summary>
        /// Maps a symbol to its Operator. "(" maps to null so callers can treat it as a barrier,
        /// and any other non-operator throws ParseException.
        /// </summary>
        private Operator OperatorFromString(string s)
        {
            var op = Operators.FirstOrDefault(x => x.Representation == s);
            if (op != null)
            {
                return op;
            }
            if (op == null && s == "(")
            {
                return null;
            }
            throw new ParseException(string.Format(ResourceProviderFactory.TranslateLabel("UnknowOperator"), s));
        }

        /// <summary>
        /// True when stack operator a must be output before incoming b: either a has strictly
        /// higher precedence, or the precedences are equal and b is left-associative.
        /// Equal-precedence right-associative pairs, as with "^", stay stacked so the rightmost
        /// applies first.
        /// </summary>
        private static bool GreaterPrecedence(Operator a, Operator b)
        {
            return a.Precedence > b.Precedence ||
                    a.Precedence == b.Precedence && b.Associativity == Associativities.Left;
        }

        /// <summary>
        /// Exact match against the table, so only the six single-character symbols count.
        /// </summary>
        private bool IsOperator(string s)
        {
            return Operators.Any(x => x.Representation == s);
        }

        /// <summary>
        /// Substring test against "0123456789,". It is exact for the single characters that
        /// Tokenize passes, but for longer tokens it is true only for runs of that string.
        /// </summary>
        private bool IsNumber(string s)
        {
            const string numbers = "0123456789,";
            return numbers.Contains(s);
        }

        /// <summary>
        /// Case-insensitive membership test for characters allowed in references, including "[",
        /// "]", "_", "%", ".", "(" and ")". Tokenize uses it to decide which characters open or
        /// extend a reference.
        /// </summary>
        private bool IsVariable(string s)
        {
            return "[0123456789abcdefghijklmnñopqrstuvwxyzáéíóúäëïöüàèìòù_%.()]".ToUpper().Contains(s.ToUpper());
        }

        /// <summary>
        /// Validation-time counterpart of GetValueFromVariableCalcule. Without payroll data, it
        /// tests the same forms in the same order: a number before the first "_" (salary concept
        /// code), a DiaYHoraCalculoEnum name, a VariableListadoEnum name, and finally a number
        /// after removing "F_" (stored formula code). Brackets are stripped first, so "[12_X]" and
        /// "[F_7]" both pass. The first test uses decimal here but int in the resolver, so a
        /// non-integer code passes validation yet does not resolve as a concept.
        /// </summary>
        private bool ExistVariableCalcule(string token)
        {
            var value = 0m;
            var isVariable = false;
            if (!isVariable)
            {
                var splitToken = token.Replace("[", "").Replace("]", "").Split('_');
                isVariable = splitToken != null && splitToken.Count() > 0 && decimal.TryParse(splitToken[0], out value);
            }

            if (!isVariable)
            {
                DiaYHoraCalculoEnum? result = null;
                try
                {
                    // Whether ParseEnum throws or returns no value for an unknown name, result
                    // stays without a value and the next form is tried.
                    result = token.Replace("[", "").Replace("]", "").ParseEnum<DiaYHoraCalculoEnum>();
                }
                catch
                {
                    //Si no está en el enumerado no es esta variable, sigue probando con las demás:
                }
                isVariable = result.HasValue;
            }
            if (!isVariable)
            {
                VariableListadoEnum? result = null;
                try
                {
                    result = token.Replace("[", "").Replace("]", "").ParseEnum<VariableListadoEnum>();
                }
                catch
                {
                   // Si no está en el enumerado no es esta variable, sigue probando con las demás:
                }
                isVariable = result.HasValue;
            }
            if (!isVariable)
            {
                var value2 = 0m;
                try
                {
                    // Only checks that the code is numeric; the stored formula itself is looked up
                    // later, in Parse.
                    isVariable = decimal.TryParse(token.Replace("[", "").Replace("]", "").Replace("F_", ""), out value2);
                }
                catch
                {
                    //Si no es decimal no es esta numérica, la última opción es que sea una fórmula en sí (o que se haya añadido mal el concepto salarial en la formula)
                }
            }
            return isVariable;
        }

        /// <summary>
        /// Resolves one reference token to a decimal, trying the forms in the order of
        /// ExistVariableCalcule and returning false when none applies, which makes Parse throw. The
        /// first form that matches wins, so "[12_X]" is always read as salary concept 12, whatever
        /// follows the underscore.
        /// </summary>
        private bool GetValueFromVariableCalcule(
            out decimal value,
            string token,
            CalculoNominaBase calculo,
            bool finiquito = false,
            bool vacaciones = false,
            bool pagaExtra = false,
            bool garantia = false,
            Sueldo sueldo = null,
            DateTime? diaGarantia = null,
            ConceptoSalarialTrabajador concepto = null,
            bool importeTeorico = false)
        {
            var valueCS = 0;
            value = 0;
            var isVariable = false;
            if (!isVariable)
            {
                var splitToken = token.Replace("[", "").Replace("]", "").Split('_');
                isVariable = splitToken != null && splitToken.Count() > 0 && int.TryParse(splitToken[0], out valueCS);
                // A formula attached to a salary concept may not refer to that concept's own code.
                // This exception is not caught here and leaves Execute.
                if (isVariable && concepto != null && concepto.ConceptoSalarialMaestro.Codigo == valueCS)
                {
                    throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoAsociarConceptoFormula"));
                }
                if (isVariable)
                {
                    value = GetValueFromConceptoSalarial(calculo, sueldo, valueCS, finiquito, vacaciones, pagaExtra, garantia, diaGarantia, importeTeorico);
                }
            }

            if (!isVariable)
            {
                DiaYHoraCalculoEnum? result = null;
                try
                {
                    result = token.Replace("[", "").Replace("]", "").ParseEnum<DiaYHoraCalculoEnum>();
                }
                catch {
                    //Si no está en el enumerado no es esta variable, sigue probando con las demás:
                }
                if (result.HasValue)
                {
                    isVariable = true;
                    value = new DiaYHoraColumnaPlantillaCalculator(result.Value, sueldo, calculo).Calcular();
                }
            }
            if (!isVariable)
            {
                VariableListadoEnum? result = null;
                try
                {
                    result = token.Replace("[", "").Replace("]", "").ParseEnum<VariableListadoEnum>();
                }
                catch {
                    //Si no esta en el enumerado no es esta variable, sigue probando con las demás:
                }
                if (result.HasValue)
                {
                    isVariable = true;
                    // Listing variables also receive RepositoryFactory, which is null when the
                    // instance was built without one.
                    value = new VariableCalculoColumnaPlantillaCalculator(result.Value, sueldo, RepositoryFactory, calculo).Calcular();
                }
            }
            if (!isVariable)
            {
                Formula formula = null;
                try
                {
                    // The catch below swallows every exception in this block, whether from a
                    // non-integer code, the repository, or the nested evaluation. Since isVariable
                    // is set before GetValueFromFormula runs, a failing nested formula returns
                    // true with value still 0, while a failure before that returns false.
                    var codigo = token.Replace("[", "").Replace("]", "").Replace("F_", "");
                    if (RepositoryFactory != null)
                    {
                        var codigoInt = Convert.ToInt32(codigo);
                        formula = RepositoryFactory.GetAll<Formula>().Where(x => x.Codigo == codigoInt).FirstOrDefault();
                        if (formula != null)
                        {
                            isVariable = true;
                            value = GetValueFromFormula(value, calculo, finiquito, vacaciones, pagaExtra, garantia, sueldo, formula);
                        } 
                    }
                }
                catch {
                    //Si no es decimal no es esta numérica, la última opción es que sea una fórmula en sí (o que se haya añadido mal el concepto salarial en la formula)
                }
            }
            return isVariable;
        }

        /// <summary>
        /// With a payroll calculation, the value is computed from that calculation, and finiquito
        /// is folded into the garantia flag. Without a calculation but with sueldo, the value comes
        /// from the salary: the template-column amount, or the theoretical amount when
        /// importeTeorico is set. With neither, the result is 0.
        /// </summary>
        private decimal GetValueFromConceptoSalarial(CalculoNominaBase calculo, Sueldo sueldo, int codigoConceptoSalarial, 
            bool finiquito = false, bool vacaciones = false, bool pagaExtra = false, bool garantia = false, DateTime? diaGarantia = null,
            bool importeTeorico = false)
        {

            decimal value = 0;

            if (calculo != null)
            {
                value = GetValueConceptoSalarial(calculo, codigoConceptoSalarial, vacaciones, pagaExtra, garantia || finiquito, diaGarantia);
            }
            else if(sueldo != null)
            {
                if (!importeTeorico)
                {
                    value = new ConceptoSalarialColumnaPlantillaCalculator(codigoConceptoSalarial, sueldo).Calcular();
                }
                else
                {
                    value = new ImporteTeoricoCalculator(codigoConceptoSalarial, sueldo).Calcular();
                }
            }

            return value;
        }

        /// <summary>
        /// Looks the code up in three exclusive places. First it searches the calculation's salary
        /// and informative concepts. If the code is absent there and the calculation has
        /// distributed extra payments, it searches those. Otherwise it checks the IT benefit and
        /// guarantee codes. So when distributed payments exist, an IT code missing from the
        /// concepts returns 0 even if CalculoPrestacionesIT holds an amount.
        /// </summary>
        private decimal GetValueConceptoSalarial(CalculoNominaBase calculo, int codigoConceptoSalarial, bool vacaciones, bool pagaExtra, bool garantia, DateTime? diaGarantia = null)
        {
            var valorDecimal = 0m;
            var concepto = calculo.ConceptosSalarialesEInformativos.Where(x => x.ConceptoSalarialMaestro.Codigo == codigoConceptoSalarial).FirstOrDefault();
            if (concepto != null)
            {
                var calculador = ConceptoCalculatorFactory.ObtenerCalculador(concepto);
                if (calculador != null)
                {
                    // Without vacaciones, garantia or pagaExtra, CalcularImporte gives the
                    // concept's amount for the calculation; any of these flags switches to
                    // CalcularImporteConceptoPagasFiniquitos.
                    if (!vacaciones && !garantia && !pagaExtra && !garantia)
                    {
                        valorDecimal = calculador.CalcularImporte(calculo);
                    }
                    else
                    {
                        // The three checks run in sequence, and a later match overwrites an
                        // earlier one. A concept with both keys ends with the daily call, which
                        // passes null instead of calculo.DiasMes; a concept with neither key, or
                        // only the monthly key, uses DiasMes.
                        if (!concepto.HasClaveDiaria && !concepto.HasClaveMensual)
                        {
                            valorDecimal = calculador.CalcularImporteConceptoPagasFiniquitos(calculo, calculo.DiasMes, false, false, false, true, diaGarantia);
                        }
                        if (concepto.HasClaveMensual)
                        {
                            valorDecimal = calculador.CalcularImporteConceptoPagasFiniquitos(calculo, calculo.DiasMes, false, false, false, true, diaGarantia);
                        }
                        if (concepto.HasClaveDiaria)
                        {
                            valorDecimal = calculador.CalcularImporteConceptoPagasFiniquitos(calculo, null, false, false, false, true, diaGarantia);
                        }
                    }
                }
            }
            else if (calculo.CalculoPagasExtra != null && calculo.CalculoPagasExtra.TienePagasDistribuidas)
            {
                // The code is compared as text, so 12 matches a PagaExtra.Codigo of "12" but not
                // "012".
                var pagaDistribuida = calculo.CalculoPagasExtra.PagasDistribuidas.Where(x => x.PagaExtra.Codigo == codigoConceptoSalarial.ToString()).FirstOrDefault();
                if (pagaDistribuida != null)
                {
                    valorDecimal = calculo.CalculoPagasExtra.GetImportePagaDistribuida(pagaDistribuida);
                }
            }
            else if (codigoConceptoSalarial == ConceptosNominaEnum.PrestacionITEmpresa.GetIntValue() ||
                     codigoConceptoSalarial == ConceptosNominaEnum.IndemnizacionAccidenteINSS.GetIntValue() ||
                     codigoConceptoSalarial == ConceptosNominaEnum.IndemnizacionEnfermedadINSS.GetIntValue() ||
                     codigoConceptoSalarial == ConceptosNominaEnum.GarantiaEnfermedad.GetIntValue() ||
                     codigoConceptoSalarial == ConceptosNominaEnum.GarantiaAccidente.GetIntValue() ||
                     codigoConceptoSalarial == ConceptosNominaEnum.GarantiaMaternidad.GetIntValue() ||
                     codigoConceptoSalarial == ConceptosNominaEnum.GarantiaRiesgoEmbarazo.GetIntValue())
            {
                // The switch maps literal codes to CalculoPrestacionesIT amounts. A missing
                // CalculoPrestacionesIT leaves 0, as does any code without a matching case.
                if (calculo.CalculoPrestacionesIT != null)
                {
                    switch (codigoConceptoSalarial)
                    {
                        case 46:
                            valorDecimal = calculo.CalculoPrestacionesIT.ImportePrestacionEnfermedadComun;
                            break;
                        case 47:
                            valorDecimal = calculo.CalculoPrestacionesIT.ImporteIndemnizacionEnfermedadINSS;
                            break;
                        case 48:
                            valorDecimal = calculo.CalculoPrestacionesIT.ImporteIndemnizacionAccidenteLaboral;
                            break;
                        case 50:
                            valorDecimal = calculo.CalculoPrestacionesIT.ImporteGarantiaEnfermedadComun;
                            break;
                        case 51:
                            valorDecimal = calculo.CalculoPrestacionesIT.ImporteGarantiasAccidenteLaboral;
                            break;
                        case 52:
                            valorDecimal = calculo.CalculoPrestacionesIT.ImporteGarantiasMaternidadPaternidad;
                            break;
                        case 56:
                            valorDecimal = calculo.CalculoPrestacionesIT.ImporteGarantiasRiesgoEmbarazo;
                            break;
                    }
                }
            }
            // Every path, including the default 0, goes through the Redondear extension before
            // returning.
            return valorDecimal.Redondear();
        }

        /// <summary>
        /// Nested formulas are evaluated by a new compiler instance. A stored formula reached again
        /// within its own nested evaluation, directly or through others, is not followed: the
        /// ParseException is swallowed by the caller and that reference counts as 0. diaGarantia,
        /// concepto and importeTeorico are not passed on, so they fall back to their defaults.
        /// </summary>
        private decimal GetValueFromFormula(decimal value, CalculoNominaBase calculo, bool finiquito, bool vacaciones, bool pagaExtra, bool garantia, Sueldo sueldo, Formula formula)
        {
            if (FormulasEnCurso.Contains(formula.Codigo))
            {
                throw new ParseException(string.Format(ResourceProviderFactory.TranslateLabel("InesperadoToken"), "F_" + formula.Codigo));
            }
            // The nested instance tokenizes and validates formula.Expresion in its constructor, so
            // a malformed stored formula fails here and, through the caller's catch, counts as 0.
            var translater = new CompilerFormula(formula.Expresion, this.RepositoryFactory);
            // The child gets a copy of the set plus this code, so sibling references are
            // unaffected: [F_2]+[F_2] evaluates F_2 twice. A formula whose text was evaluated
            // directly at top level is not in the set, so it can be entered once more as a nested
            // reference before a repeat is stopped.
            translater.FormulasEnCurso = new HashSet<int>(FormulasEnCurso) { formula.Codigo };
            value = translater.Execute(calculo, finiquito, vacaciones, pagaExtra, garantia, sueldo);
            return value;
        }

        

    }

    /// <summary>
    /// Operator table entry: the symbol matched against tokens, its precedence (higher binds
    /// tighter) and its associativity, all read by GreaterPrecedence.
    /// </summary>
    internal class Operator
    {

        public string Representation { get; set; }

        public int Precedence { get; set; }

        public Associativities Associativity { get; set; }

        public Operator(string representation, int precedence, Associativities associativity)
        {
            Representation = representation;
            Precedence = precedence;
            Associativity = associativity;
        }

    }

    /// <summary>
    /// Associativity of an operator; in the table, only ^ is Right.
    /// </summary>
    internal enum Associativities
    {
        Left,
        Right
    }

}
